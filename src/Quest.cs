/*
 * Serializable quest bound to a QuestReferenceData row. index is copied from the row, while state
 * and expireTime are set by the caller. remainTime is measured against server UTC time and turns
 * negative once the quest expires.
 */
using UnityEngine;
using System;

[Serializable]
public class Quest {
    public QuestReferenceData reference;
    
    public string index;
    public NexusType.QUEST_STATE state;

    public DateTime expireTime;
    public TimeSpan remainTime { get { return expireTime - ServerTime.Instance.GetUTCTime(); } }

    public Vector2 cameraPosition {  get { return new Vector2(reference.camera_position_x, reference.camera_position_y); } }
    public Vector2 buildingPosition { get { return new Vector2(reference.build_position_x, reference.build_position_y); } }

    public Quest(QuestReferenceData reference)
    {
        this.reference = reference;
        this.index = reference.index;
    }
}
