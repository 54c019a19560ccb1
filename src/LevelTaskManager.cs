/*
 * Keeps one shared, lazily created tally of how many times each task type has been reported.
 */
using System.Collections.Generic;

/// <summary>
/// Counts the player's task actions by task type.
/// </summary>
public class LevelTaskManager
{
    private static LevelTaskManager _instance = null;

    /// <summary>
    /// Plain public ints holding the type numbers 9, 21 and 24, not constants.
    /// </summary>
    public int Type9 = 9;
    public int Type21 = 21;
    public int Type24 = 24;

    private Dictionary<int, int> taskCounts = new Dictionary<int, int>();

    public static LevelTaskManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new LevelTaskManager();
        }
        return _instance;
    }

    public void AddTaskData(int taskType)
    {
        int count;
        // TryGetValue leaves count at 0 for an unseen type, so the first report stores 1.
        taskCounts.TryGetValue(taskType, out count);
        taskCounts[taskType] = count + 1;
    }
}
