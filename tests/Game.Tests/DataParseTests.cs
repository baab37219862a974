/*
 * Every check packs with DataPackage and reads back with AnalysisData or ReceiveData, so a layout
 * change in MessageStruct shows up here as a size or text mismatch.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// DataParse: a struct with char arrays packed and unpacked through Marshal, a received "str"
/// packet split into head and body, and a body holding several structs.
/// </summary>
public class DataParseTests
{
    /// <summary>
    /// Fields may be padded with '\0' by DataPackage or with spaces by InitCharArray, so both are
    /// trimmed before the texts are compared.
    /// </summary>
    static string Text(char[] chars)
    {
        return new string(chars).Trim('\0').Trim();
    }

    [Fact]
    public void ChatMessage_RoundTripsThroughDataPackageAndAnalysisData()
    {
        var sent = new MessageStruct.ChatMessage();
        sent.loginname = DataParse.InitCharArray("player1".ToCharArray(), MessageStruct.MAX_Accouont_LEN, ' ');
        sent.msg = "你好，hello".ToCharArray();   // shorter than SizeConst: DataPackage pads it

        byte[] bytes = DataParse.DataPackage(sent);
        var back = DataParse.AnalysisData<MessageStruct.ChatMessage>(bytes);

        // The expected size counts two bytes for each char of both fixed arrays.
        Assert.Equal(2 * (MessageStruct.MAX_Accouont_LEN + MessageStruct.MAX_CHAT_LEN), bytes.Length);
        // The name comes back at its full fixed length, padding included, which is why Text trims
        // it.
        Assert.Equal(MessageStruct.MAX_Accouont_LEN, back.loginname.Length);
        Assert.Equal("player1", Text(back.loginname));
        Assert.Equal("你好，hello", new string(back.msg).Trim('\0'));
    }

    [Fact]
    public void ReceiveData_SplitsABase64StrPacketIntoHeadAndBody()
    {
        var result = new MessageStruct.ChatMessageResult();
        result.loginname = "friend".ToCharArray();
        result.msg = "在吗".ToCharArray();
        // Packet gives the "str" form that ReceiveData takes apart, as the test name says.
        object data = PlayerRun.Packet(result, (int)MessageMainID.System, (int)MessageID.AssistantID.ReceiveChatMessage);

        byte[] gotBody;
        byte[] gotHead = DataParse.ReceiveData(data, out gotBody);
        var h = DataParse.AnalysisData<MessageStruct.NetMessageHead>(gotHead);
        var r = DataParse.AnalysisData<MessageStruct.ChatMessageResult>(gotBody);

        Assert.Equal(20, gotHead.Length);
        // uMessageSize covers the 20-byte head plus the body.
        Assert.Equal(20 + DataParse.DataPackage(result).Length, h.uMessageSize);
        // 200 is the value passed in as MessageMainID.System.
        Assert.Equal(200, h.bMainID);
        Assert.Equal("ReceiveChatMessage", ((MessageID.AssistantID)h.bAssistantID).ToString());
        Assert.Equal("friend", Text(r.loginname));
        Assert.Equal("在吗", Text(r.msg));
    }

    [Fact]
    public void ByteListToStructList_ReadsConsecutiveStructs()
    {
        var first = new MessageStruct.MatchRank { nickName = "甲".ToCharArray(), WinMoney = 1500 };
        var second = new MessageStruct.MatchRank { nickName = "player2".ToCharArray(), WinMoney = -20 };
        // Two packed structs sit end to end with no separator or count, so the expected count of 2
        // rests on each one's fixed packed size.
        byte[] body = DataParse.DataPackage(first).Concat(DataParse.DataPackage(second)).ToArray();

        List<MessageStruct.MatchRank> list = DataParse.ByteListToStructList<MessageStruct.MatchRank>(body);

        Assert.Equal(2, list.Count);
        Assert.Equal("甲", Text(list[0].nickName));
        Assert.Equal(1500, list[0].WinMoney);
        Assert.Equal("player2", Text(list[1].nickName));
        // A negative amount checks that the signed value survives the round trip.
        Assert.Equal(-20, list[1].WinMoney);
    }
}
