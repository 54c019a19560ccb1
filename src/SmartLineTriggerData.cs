using System.Collections;

/// <summary>
/// An area near the chain tail that links a block when the finger enters it.
/// </summary>
public class SmartLineTriggerData
{
    public ArrayList triggerEnterList = new ArrayList();
    public int triggerType;

    public void ClearEnterList()
    {
        triggerEnterList.Clear();
    }
}
