/*
 * Serializable mission data: Mission holds MissionPack entries, each with a name, type, target,
 * completion flag and message.
 */
using UnityEngine;
[System.Serializable]
public class MissionPack
{
    public string _MissionName;

    public eMissionType _eMissionType;
    public int _MissionCount;
    public int _MissionCountBase;
    public bool _Completed;
    public string _MissionCompletedText;
}
[System.Serializable]
public class Mission
{
    public MissionPack[] _MissionPack;
}
