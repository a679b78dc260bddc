/// <summary>
/// Serializable settings for one objective: type, texts and messages, waypoint and radius, a
/// countdown defaulting to 120, unit transforms, start state and time limit.
/// </summary>
[System.Serializable]
public class Objective
{
    public int type;
    public string texts;
    public string[] msgs;
    public UnityEngine.Transform waypoint;
    public float radius;
    public int countdown = 2 * 60;
    public UnityEngine.Transform[] enemy;
    public UnityEngine.Transform[] friendly;
    public UnityEngine.Transform[] targets;
    public UnityEngine.Transform initTrans;
    public UnityEngine.Vector3 initVel;
    public float throttle;
    public int gearState;
    public float timeLimit;
}
