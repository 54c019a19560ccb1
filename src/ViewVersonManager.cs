/// <summary>
/// Which client layout the server picked (clientVersion "A" gives A, anything else B).
/// </summary>
public class ViewVersonManager
{
    public enum ViewVersonType
    {
        ViewVersonA,
        ViewVersonB,
        ChuJi,
    }

    public static ViewVersonManager instance = new ViewVersonManager();

    /// <summary>
    /// Suffix of the map bundle names of the current layout.
    /// </summary>
    public static string viewVersonAddString = string.Empty;

    public ViewVersonType viewVersonType = ViewVersonType.ViewVersonA;

    public void SetViewType(ViewVersonType type)
    {
        viewVersonType = type;
        viewVersonAddString = type == ViewVersonType.ViewVersonB ? "_B" : string.Empty;
    }
}
