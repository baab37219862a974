/// <summary>
/// 房间自定义消息 (MainID.MDM_GR_CUSTOM) 的子消息号：房间喇叭 42 (as CommonParent.SendRoomSpeakerMsg sends it).
/// </summary>
public enum ASS_GR_CUSTOM
{
    ASS_GR_SPEAKER = 42,
}
