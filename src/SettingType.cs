/// <summary>
/// Settings tab.
/// </summary>
public enum SettingType
{
    Type_Sound,
    Type_User,
    Type_Other
}
