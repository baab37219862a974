/*
 * Shows the end-of-match result panel four seconds after being told the winner's position, filling
 * it from GlobalEngin.matchResult. Entry 0 fills the MyinfoContainer area, and entries 1 onward
 * fill numbered slots under OtherinfoContainer. The panel and its two buttons are enabled
 * together, each button's sprite along with its collider.
 */
using UnityEngine;
namespace MagicJoker
{
    public class ResultWindowControl : MonoBehaviour
    {
        /// <summary>
        /// Stays -1 until ShowResultWindow stores a winner position.
        /// </summary>
        int winPos = -1;
        public ResultWindowControl()
        {
     
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            
        }
        public void ShowResultWindow(int winnerPos)
        {
            winPos = winnerPos;
            // Invoke calls the method by name after 4 seconds of scaled game time. A second call
            // within that time schedules another showing, and the later position overwrites winPos
            // for both.
            Invoke("ShowResultWindow1", 4f);
        }
        public void ShowResultWindow1()
        {
                       transform.GetComponent<UIPanel>().enabled = true;
            transform.FindChild("BtnContinue").GetComponent<UISprite>().enabled = true;
            transform.FindChild("BtnContinue").collider.enabled = true;
            transform.FindChild("BtnReturn").GetComponent<UISprite>().enabled = true;
            transform.FindChild("BtnReturn").collider.enabled = true;
            // Position 0 picks the win background. Any other value, including the initial -1,
            // picks the lose background.
            if (winPos == 0)
            {
                transform.FindChild("BG").GetComponent<UISprite>().spriteName = "winWind";
            }
            else
            {
                transform.FindChild("BG").GetComponent<UISprite>().spriteName = "loseWind";
            }

            // matchResult must hold at least one entry, or this index throws.
            transform.FindChild("MyinfoContainer/MyName").GetComponent<UILabel>().text =
                GlobalEngin.matchResult[0].GetUserName();
            transform.FindChild("MyinfoContainer/Bomb").GetComponent<UILabel>().text =
                "x" + System.Convert.ToString(GlobalEngin.matchResult[0].GetMultiple());
            transform.FindChild("MyinfoContainer/MyGetPoint").GetComponent<UILabel>().text =
                System.Convert.ToString(GlobalEngin.matchResult[0].GetMoney());
            Debug.Log("MatchResultCount : "+ GlobalEngin.matchResult.Count);
            // Entry i fills slot i - 1; for example, four results fill slots 0, 1 and 2. FindChild
            // returns null for a missing slot, so the panel needs one slot per other player.
            for (int i = 1; i < GlobalEngin.matchResult.Count; i++)
            {

                transform.FindChild("OtherinfoContainer/" + (i - 1) + "/Name").GetComponent<UILabel>().text =
                   GlobalEngin.matchResult[i].GetUserName();
                transform.FindChild("OtherinfoContainer/" + (i - 1) + "/Money").GetComponent<UILabel>().text =
                    "" + GlobalEngin.matchResult[i].GetMoney();
                transform.FindChild("OtherinfoContainer/" + (i - 1) + "/RemainCards").GetComponent<UILabel>().text =
                    GlobalEngin.matchResult[i].GetRemainCards().ToString();
                // A remaining count of exactly 5 shows x2; any other count, such as 4 or 6, shows
                // x1.
                if (GlobalEngin.matchResult[i].GetRemainCards() == 5)
                {
                    transform.FindChild("OtherinfoContainer/" + (i - 1) + "/biMen").GetComponent<UILabel>().text =
                    "x2";
                }
                else
                {
                    transform.FindChild("OtherinfoContainer/" + (i - 1) + "/biMen").GetComponent<UILabel>().text =
                    "x1";
                }
            }
        }
    }
}
