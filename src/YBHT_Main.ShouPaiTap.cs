/*
 * Finishes one tap on a hand card once the triple prompt (Huang) is answered, using the tap state
 * in the fields. Yes re-enables the other hand cards, shows the first three boomlist cards face up
 * at the positionOB spots for 1.2 seconds and sends their Levels with SendHuangCard. No plays only
 * the tapped card: a face-up copy goes to the pile ob names or to the first free numbered pile,
 * its Level is appended to that pile's GgpList string, and SendMyOutCard is called depending on
 * the pile's contents. A timeout only hides the prompt, and each path calls EnableTimer.
 */
using System;
using UnityEngine;

public partial class YBHT_Main : GameParent
{
    private sealed partial class ShouPaiTap
    {
        // State of one tap on a hand card, filled by SelectShouPai (YBHT_Main.SelectShouPai.cs).
        internal GameObject go;          // the tapped hand card
        internal YBHT_Main game;          // the game script
        internal GameObject ob;          // the table pile the card goes onto (AniSpToGgp), or null
        internal System.Collections.Generic.List<YBHTCard> boomlist;     // same-suit hand cards, level 99 left out
        internal System.Collections.Generic.List<GameObject> positionOB; // same-suit hand card objects
        internal Transform[] child;      // MyShouPai and its children
        /// <summary>
        /// The triple prompt timed out: like the other prompts, it is only hidden and nothing is sent;
        /// the other hand cards take taps again.
        /// </summary>
        internal void OnHuangTimeout()
        {
            NGUITools.SetActive(this.game.Huang, false);
            // Index 0 is MyShouPai itself, so the loop starts at 1.
            for (int i = 1; i < this.child.Length; i++)
            {
                this.child[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            this.game.EnableTimer();
        }
        internal void OnHuangYes(GameObject yy)
        {
            this.game.EnableTimer();
            for (int i = 1; i < this.child.Length; i++)
            {
                // The tapped card's collider stays off; cards are matched by name.
                if (!this.child[i].gameObject.name.Equals(this.go.name))
                {
                    this.child[i].gameObject.GetComponent<BoxCollider>().enabled = true;
                }
            }
            // Needs at least three entries in both boomlist and positionOB; the three copies sit
            // at the first three positions at z -15, are destroyed after 1.2 s, and the same 1.2
            // is passed to _CommonCard.
            GameObject boom1 = UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["huangparent1"] as GameObject) as GameObject;
            GameObject boom2 = UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["huangparent1"] as GameObject) as GameObject;
            GameObject boom3 = UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["huangparent1"] as GameObject) as GameObject;
            boom1.transform.parent = this.game.CommonCard.transform;
            boom2.transform.parent = this.game.CommonCard.transform;
            boom3.transform.parent = this.game.CommonCard.transform;
            boom1.transform.localScale = this.go.transform.localScale;
            boom2.transform.localScale = this.go.transform.localScale;
            boom3.transform.localScale = this.go.transform.localScale;
            boom1.transform.localPosition = new UnityEngine.Vector3(this.positionOB[0].transform.localPosition.x, this.positionOB[0].transform.localPosition.y, -15);
            boom2.transform.localPosition = new UnityEngine.Vector3(this.positionOB[1].transform.localPosition.x, this.positionOB[1].transform.localPosition.y, -15);
            boom3.transform.localPosition = new UnityEngine.Vector3(this.positionOB[2].transform.localPosition.x, this.positionOB[2].transform.localPosition.y, -15);
            boom1.name = "outboomcard1";
            boom2.name = "outboomcard2";
            boom3.name = "outboomcard3";
            this.game.FindChild(boom1, "huang1").GetComponent<CardDataValue>().Data = this.boomlist[0];
            this.game.FindChild(boom2, "huang1").GetComponent<CardDataValue>().Data = this.boomlist[1];
            this.game.FindChild(boom3, "huang1").GetComponent<CardDataValue>().Data = this.boomlist[2];
            YBHTCardStructure.DrawBigCard(this.game.FindChild(boom1, "huang1"), this.game.FindChild(boom1, "huang1").GetComponent<CardDataValue>().Data, false);
            YBHTCardStructure.DrawBigCard(this.game.FindChild(boom2, "huang1"), this.game.FindChild(boom2, "huang1").GetComponent<CardDataValue>().Data, false);
            YBHTCardStructure.DrawBigCard(this.game.FindChild(boom3, "huang1"), this.game.FindChild(boom3, "huang1").GetComponent<CardDataValue>().Data, false);
            this.game.StartCoroutine(this.game.delayDestoryBoomcard(boom1, 1.2f));
            this.game.StartCoroutine(this.game.delayDestoryBoomcard(boom2, 1.2f));
            this.game.StartCoroutine(this.game.delayDestoryBoomcard(boom3, 1.2f));
            this.game.StartCoroutine(this.game._CommonCard(1.2f, this.go, this.ob));
            NGUITools.SetActive(this.game.Huang, false);
            // Convert.ToByte throws for a Level outside 0 to 255; Levels from the byte constructor
            // always fit.
            this.game.SendHuangCard(System.Convert.ToByte(this.boomlist[0].Level), System.Convert.ToByte(this.boomlist[1].Level), System.Convert.ToByte(this.boomlist[2].Level));
        }
        internal void OnHuangNo(GameObject nn)
        {
            this.game.EnableTimer();

            NGUITools.SetActive(game.Huang, false);

            // The tapped card is hidden, not removed: a copy carrying its Data is drawn face up in
            // its place and its TweenTransform target is set below.
            GameObject newcard = UnityEngine.Object.Instantiate(AssetsLoader.HTRes.prefab["huangcard"] as GameObject) as GameObject;
            newcard.transform.parent = game.CommonCard.transform;
            newcard.transform.localScale = go.transform.localScale;
            newcard.transform.localPosition = new UnityEngine.Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -0.9f);
            newcard.name = "myoutcard";
            go.renderer.enabled = false;
            newcard.GetComponent<CardDataValue>().Data = go.GetComponent<CardDataValue>().Data;
            YBHTCardStructure.DrawBigCard(newcard, newcard.GetComponent<CardDataValue>().Data, false);

            // A set ob names the numbered pile the card goes onto; otherwise a free pile or, for
            // Level 99, none is used.
            if (ob != null)
            {
                UnityEngine.Debug.Log("=========GgpList[int.Parse(ob.name)]===" + game.GgpList[(int.Parse(ob.name) - 1)] + "=ob.name==" + ob.name + "==========" + game.GgpList[(int.Parse(ob.name) - 1)].Length);
                // Each pile's string holds Level entries each followed by a comma; with two-digit
                // Levels an entry is 3 characters, so Length 0, 3, 6, 9 picks the row for the 1st,
                // 2nd, 3rd, 4th card and 12 reuses CommonCard3. Other lengths keep the prefab's
                // target.
                if (game.GgpList[(int.Parse(ob.name) - 1)].Length == 0)
                {
                    newcard.GetComponent<TweenTransform>().to = game.FindChild(game.CommonCard0, "Plane" + ob.name).transform;
                }
                else if (game.GgpList[(int.Parse(ob.name) - 1)].Length == 3)
                {
                    newcard.GetComponent<TweenTransform>().to = game.FindChild(game.CommonCard1, "Plane" + ob.name).transform;
                }
                else if (game.GgpList[(int.Parse(ob.name) - 1)].Length == 6)
                {
                    newcard.GetComponent<TweenTransform>().to = game.FindChild(game.CommonCard2, "Plane" + ob.name).transform;
                }
                else if (game.GgpList[(int.Parse(ob.name) - 1)].Length == 9)
                {
                    newcard.GetComponent<TweenTransform>().to = game.FindChild(game.CommonCard3, "Plane" + ob.name).transform;
                }
                else if (game.GgpList[(int.Parse(ob.name) - 1)].Length == 12)
                {
                    newcard.GetComponent<TweenTransform>().to = game.FindChild(game.CommonCard3, "Plane" + ob.name).transform;
                }
                // Recorded before the checks below, so they see the pile including this card.
                game.GgpList[(int.Parse(ob.name) - 1)] += go.GetComponent<CardDataValue>().Data.Level.ToString() + ",";
                Debug.Log("=========GgpList[(int.Parse(ob.name) - 1)======" + game.GgpList[(int.Parse(ob.name) - 1)]);

                UnityEngine.Object.Destroy(newcard.GetComponent<BoxCollider>());
                go.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetActive(game.Myspui_san, false);

                for (int i = 1; i < 11; i++)
                {
                    game.FindChild(game.MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
                }

                // Pile names are 1-based while GgpList and the index sent are 0-based: pile 3 is
                // sent as 2.
                int dd = int.Parse(ob.name) - 1;
                byte card = Convert.ToByte(game.FindChild(game.MyShouPai, go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
                UnityEngine.Debug.Log("======byte card=======" + card);
                UnityEngine.Debug.Log("========GgpList[p].Length===" + game.GgpList[dd].Length + "=========" + game.GgpList[dd]);
                string newlevel = (int.Parse(ob.name) - 1).ToString();
                // Length 9 is three entries; with 92 or 93 among them the card is sent here, and
                // the return further down stops a second send.
                if (game.GgpList[dd].Length == 9)
                {
                    if (game.GgpList[dd].Contains("92") || game.GgpList[dd].Contains("93"))
                    {

                        game.SendMyOutCard(card, Convert.ToByte(newlevel), 0);
                    }
                }

                // With two-digit Levels these lengths are the 2nd, 4th, 5th and 6th entry; after
                // the 1st (Length 3) nothing is sent.
                if (game.GgpList[dd].Length == 6 || game.GgpList[dd].Length == 12 || game.GgpList[dd].Length == 15 || game.GgpList[dd].Length == 18)
                {
                    game.SendMyOutCard(card, Convert.ToByte(newlevel), 0);
                }
                else if (game.GgpList[dd].Length == 9)
                {
                    if (!game.GgpList[dd].Contains("92") || !game.GgpList[dd].Contains("93"))
                    {

                        //判断前两个牌是花牌


                        UnityEngine.Debug.Log("===GgpList[p].Split(',')[0]====" + game.GgpList[dd].Split(',')[0] + "====GetYBHTKind==" + game.GetYBHTKind(Convert.ToByte(game.GgpList[dd].Split(',')[0])));
                        UnityEngine.Debug.Log("===GgpList[p].Split(',')[1]====" + game.GgpList[dd].Split(',')[1] + "====GetYBHTKind==" + game.GetYBHTKind(Convert.ToByte(game.GgpList[dd].Split(',')[1])));
                        // Contains matches substrings, but with two-digit entries each followed by
                        // a comma, 92 or 93 can only match a whole entry. When the first two
                        // entries are of kind 皮, the second entry's Level goes out as the third
                        // argument.
                        if (game.GetYBHTKind(Convert.ToByte(game.GgpList[dd].Split(',')[0])) == YBHTKind.皮 && game.GetYBHTKind(Convert.ToByte(game.GgpList[dd].Split(',')[1])) == YBHTKind.皮 && !game.GgpList[dd].Contains("92") && !game.GgpList[dd].Contains("93"))
                        {
                             
                            
                            game.SendMyOutCard(card, Convert.ToByte(newlevel), Convert.ToByte(game.GgpList[dd].Split(',')[1]));
                            UnityEngine.Debug.Log("==SendMyOutCard====" + card);
                        }
                        else
                        {
                            // A pile with 92 or 93 was already sent above, so this return ends the
                            // handler; the tips were hidden earlier too.
                            if (game.GgpList[dd].Contains("92") || game.GgpList[dd].Contains("93"))
                            {
                                return;
                            }
                            // Otherwise the three-card pile starts the first-chi selection and
                            // sets isfirstchi before sending with 0.
                            game.StartCoroutine(game.delayshowfirstchiselect(card, newlevel, dd, false));
                            game.isfirstchi = true;
                            game.SendMyOutCard(card, Convert.ToByte(newlevel), 0);
                        }
                    }
                }

                for (int i = 1; i < 11; i++)
                {
                    game.FindChild(game.MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
                }
            }
            else
            {
                // Counts every transform under CommonCard, the root and the copy included: with
                // piles 1 and 2 and the copy as the only children there are 4, so i runs 1 to 3
                // and slot 3 is taken.
                Transform[] trans = game.CommonCard.GetComponentsInChildren<Transform>();
                // Level 99 goes to no pile: the copy is destroyed and the card is sent with pile 0
                // and third value 0.
                if (go.GetComponent<CardDataValue>().Data.Level == 99)
                {
                    NGUITools.Destroy(newcard);
                    game.StartCoroutine(game.delayDestoryBoomcard(newcard, 0));
                    byte card = Convert.ToByte(game.FindChild(game.MyShouPai, go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
                    game.SendMyOutCard(card, 0, 0);
                }
                else
                {
                    for (int i = 1; i < trans.Length; i++)
                    {

                        // The first number with no child of that name is the free pile; the copy
                        // takes that name and so marks the pile.
                        if (game.FindChild(game.CommonCard, i.ToString()) == null)
                        {
                            UnityEngine.Debug.Log("==SelectShouPai====iiiiiiiiiiiii====="+i);
                            newcard.GetComponent<TweenTransform>().to = game.FindChild(game.CommonCard0, "Plane" + i).transform;
                            newcard.name = i + string.Empty;
                            game.GgpList[i - 1] += go.GetComponent<CardDataValue>().Data.Level.ToString() + ",";
                            Debug.Log("=========GgpList[i - 1)======" + game.GgpList[i - 1]);
                            break;
                        }
                    }


                    byte card = Convert.ToByte(game.FindChild(game.MyShouPai, go.name.ToString()).GetComponent<CardDataValue>().Data.Level);
                    UnityEngine.Debug.Log("======byte card=======" + card);
                    // The parse needs the loop to have renamed the copy to a number; the pile
                    // index sent is that number minus 1.
                    string newlevel = (int.Parse(newcard.name) - 1).ToString();
                    game.SendMyOutCard(card, Convert.ToByte(newlevel), 0);
                }
                // As in the pile branch, the played card stops taking taps and the tips are
                // hidden.
                go.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetActive(game.Myspui_san, false);


                for (int i = 1; i < 11; i++)
                {
                    game.FindChild(game.MyShouPaiTip, "mycardTip" + i).renderer.enabled = false;
                }
            }

        }
    }
}
