/// <summary>
/// One tutorial progress entry sent to the server: the guide type and the step reached.
/// </summary>
public class HttpGuideData
{
    public int guideType;
    public int guideStep;

    public HttpGuideData(int _guideType, int _guideStep)
    {
        this.guideType = _guideType;
        this.guideStep = _guideStep;
    }
}
