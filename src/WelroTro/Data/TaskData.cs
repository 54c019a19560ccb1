namespace WelroTro.Data
{
    /// <summary>
    /// A task whose reward Settingtips can show.
    /// </summary>
    public class TaskData
    {
    }
}
