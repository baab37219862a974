using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PlayerRun;

// CommonParent.OnExtensionResponse turns a packet's assistant ID into a method name through the enum its main ID
// selects and calls that public method on the running scene script with the body bytes.
[Collection("Engine")]
public class DispatchTests
{
    public class ProbeScene : CommonParent
    {
        public readonly List<string> Calls = new List<string>();
        public void LobbyLoginSuccess(object body) => Calls.Add("LobbyLoginSuccess " + ((byte[])body).Length);
        public void JoinDeskResult(object body) => Calls.Add("JoinDeskResult");
        public void UserJoin(object body) => Calls.Add("UserJoin " + DataParse.AnalysisData<MessageStruct.UserAction>((byte[])body).station);
    }

    [Fact]
    public void TheMainIdChoosesTheEnumThatNamesTheHandler()
    {
        EngineHost.Reset();
        var scene = new GameObject("probe").AddComponent<ProbeScene>();
        var action = new MessageStruct.UserAction { station = 2 };

        scene.OnExtensionResponse(Packet(action, 100, (int)MessageID.AssistantID.LobbyLoginSuccess), "str");
        scene.OnExtensionResponse(Packet(action, 300, (int)RoomDeskID.RoomID.JoinDeskResult), "str");
        scene.OnExtensionResponse(Packet(action, 301, (int)RoomDeskID.DeskID.UserJoin), "str");
        // the same assistant number under main 300 names a room message, not the desk one
        scene.OnExtensionResponse(Packet(action, 300, (int)RoomDeskID.DeskID.UserJoin), "str");

        int size = DataParse.DataPackage(action).Length;
        Assert.Equal(new[] { "LobbyLoginSuccess " + size, "JoinDeskResult", "UserJoin 2" }, scene.Calls);
    }
}
