/*
 * Turns dealt card bytes into Card values and paints them onto card GameObjects. Hand cards share
 * an atlas material whose texture scale and offset DrawCard sets per card. DrawCard also stores
 * the Card in the object's CardAttribute for later clicks. The big, small and mini views instead
 * swap in whole textures, looked up by a name built from suit and digit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardCreater
{
    //根据牌列表画牌
    public static void DrawCards(Dictionary<String, GameObject> myCards, byte[] dealCards)
    {
        List<Card> allCards = GetMyCards(dealCards);
        // Nothing is drawn when the array was empty or held only zero bytes.
        if (allCards.Count <= 0)
            return;
        DrawCards(myCards, allCards);
    }
    //根据牌列表画牌
    public static void DrawCards(Dictionary<String, GameObject> myCards, List<Card> cardList)
    {
        // i is the card's index in the list and picks the object keyed mycards_i; missing keys are
        // skipped but i still advances, so card i always lands in slot i.
        int i = 0;
        foreach (Card card in cardList)
        {
            if (myCards.ContainsKey("mycards_" + i.ToString()))
            {
                GameObject cg = myCards["mycards_" + i];
                DrawCard(cg, card);
            }
            i++;
        }
    }
    //画单张牌
    public static void DrawCard(GameObject card, Byte dealCard)
    {
        Card Single = new Card(dealCard);
        DrawCard(card, Single);
    }
    public static void DrawCard(GameObject go, Card single)
    {
        Vector2 size, offset;
        offset = new Vector2();
        MeshRenderer MR = go.GetComponent<MeshRenderer>();
        // Digits 1 to 13 come from a 13-column, 4-row atlas with one row per suit; digits 14 and
        // 15 come from a two-image jokers texture.
        if (single.Digit < 14)
        {
            // The face material is assigned only when the current one lacks card-face in its name,
            // which switches back a card that was last showing a joker.
            if (MR.material.name.IndexOf("card-face") < 0) //判断如果材质和名字不匹配则替换
            {
                MR.material = AssetsLoader.CoomonRes.Materials["card-face"] as Material;
            }
            size = new Vector2(1f / 13f, 1f / 4f);
            switch (single.Suits)
            {
                case 1:
                    offset.y = 3f / 4f;
                    break;
                case 2:
                    offset.y = 1f / 2f;
                    break;
                case 3:
                    offset.y = 0f;
                    break;
                case 4:
                    offset.y = 1f / 4f;
                    break;
                default:
                    offset.y = 0f;
                    break;
            }
            // Example: Suits 2, Digit 5 gives scale (1/13, 1/4) and offset (4/13, 1/2). A suit
            // outside 1 to 4 uses row 0, like suit 3.
            offset.x = (single.Digit - 1) * 1f / 13f;
        }
        else
        {
            MR.material = AssetsLoader.CoomonRes.Materials["card-kings"] as Material;
            size = new Vector2(1f / 2f, 1f);
            // Digit 14 shows the right half of the texture; any other joker digit shows the left
            // half.
            if (single.Digit == 14)
            {
                offset.x = 1f / 2f;
            }
            else
            {
                offset.x = 0;
            }
            offset.y = 0;
        }
        // MR.material is this renderer's own material instance in Unity, so setting scale and
        // offset here leaves other cards unaffected.
        MR.material.SetTextureScale("_MainTex", size);
        MR.material.SetTextureOffset("_MainTex", offset);
        if (go.GetComponent<CardAttribute>() != null)
        {
            // CardAction reads the Card stored here when the card is clicked.
            go.GetComponent<CardAttribute>().MyAttribute = single;
        }
    }
    public static void DrawBigCard(GameObject go, Card single, Boolean Paibei)
    {
        if (Paibei)//牌背
        {
            go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images["cardback"] as Texture);
        }
        else
        {
            // Image names: Suits 3, Digit 10 gives 48_10; jokers use the bare digit, 14 or 15.
            string imgSingName = single.Digit < 14 ? (single.Suits * 16).ToString() + "_" + single.Digit.ToString() : single.Digit.ToString();
            go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images[imgSingName] as Texture);
        }
    }
    public static void DrawSmallCard(GameObject go, Card single, bool Paibei)
    {
        if (Paibei)//牌背
        {
            go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images["cardback"] as Texture);
        }
        else
        {
            string imgSingName = single.Digit < 14 ? (single.Suits * 16).ToString() + "_" + single.Digit.ToString() : single.Digit.ToString();
            // Same names as in DrawBigCard, with a Small_ prefix.
            imgSingName = "Small_" + imgSingName;
            go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images[imgSingName] as Texture);
        }
    }
    public static void DrawMiniCard(GameObject go, Card single)
    {
        // Mini cards have no back option and always show the face, named with a Mini_ prefix.
        string imgSingName = single.Digit < 14 ? (single.Suits * 16).ToString() + "_" + single.Digit.ToString() : single.Digit.ToString();
        imgSingName = "Mini_" + imgSingName;
        go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images[imgSingName] as Texture);
    }
    /// <summary>
    /// 有十七张牌，取得牌信息
    /// </summary>
    /// <param name="dealCards"></param>
    /// <returns></returns>
    public static List<Card> GetMyCards(byte[] dealCards)
    {
        List<Card> cardList = new List<Card>();
        byte[] myCardByte = dealCards;//得到存储17张牌的字节数组
        if (myCardByte.Length == 0)
        {
            return cardList;
        }
        List<Byte> _dealCards = new List<byte>(myCardByte);
        foreach (Byte cardNum in _dealCards)
        {
            // Zero bytes are skipped, so the result can hold fewer cards than the array has bytes.
            if (cardNum == 0)
            {
            }
            else
            {
                Card card = new Card(cardNum);
                cardList.Add(card);
            }
        }
        return cardList;
    }

}
