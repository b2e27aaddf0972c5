/*
 * Fills a result preview panel whose layout depends on the game type chosen in the Inspector. For
 * the three roulette types, it puts the drawn number in the middle of a strip of six slots, with
 * the two numbers before it and the three after it in the result list, and colours each slot's
 * image. For the other game types, it shows a sprite picked by the result's position in a list,
 * along with the result text and the multiplier. LCHorse also gets a horse name and a draw time.
 * PreviewResult activates the panel and HidePreview deactivates it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Static;
using UnityEngine.UI;
using System;

public class RoulettePreview : MonoBehaviour
{
    [SerializeField]
    private GameType gameType;

    [SerializeField]
    private Image image1;
    [SerializeField]
    private Image image2;
    [SerializeField]
    private Image image3;
    [SerializeField]
    private Image image4;
    [SerializeField]
    private Image image5;
    [SerializeField]
    private Image image6;

    [SerializeField]
    private Text Text1;
    [SerializeField]
    private Text Text2;
    [SerializeField]
    private Text Text3;
    [SerializeField]
    private Text Text4;
    [SerializeField]
    private Text Text5;
    [SerializeField]
    private Text Text6;
    [SerializeField]
    private Text ResultText;

    private GameObject ThisObject;

    [SerializeField]
    public Sprite[] resultImages;

    public Text txtDrawTime;

    private void Start()
    {
        ThisObject = this.gameObject;

        if (!ThisObject.activeInHierarchy)
        {
            ThisObject.SetActive(true);
        }
    }

    public void PreviewResult(string result,string multiply, DateTime drawTime)
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        // For game types not handled by the switch, the list stays empty; nothing below reads it
        // for them, because the roulette block is guarded by the same types.
        List<string> resultList = new List<string>();
        bool IsMini = false;

        switch (gameType)
        {
            case GameType.Amerikan_Roulette:
                resultList = Static_ResultList.ResultList_AR;
                break;
            case GameType.European_Roulette:
                resultList = Static_ResultList.ResultList_ER;
                break;
            case GameType.Mini_Roulette:
                // IsMini is forwarded to every colour lookup below.
                IsMini = true;
                resultList = Static_ResultList.ResultList_MR;
                break;
        }

        if ((gameType == GameType.Amerikan_Roulette)
            || (gameType == GameType.European_Roulette)
            || (gameType == GameType.Mini_Roulette))
        {
            string Prev1, Next1, Next2;

            // Neighbours wrap around the list. For [A,B,C,D] and result C, Next1 is D, Next2 falls
            // off the end and defaults to A, and Next3 is B. A result that is not in the list
            // makes Next1 the first element. If a value repeats, only its first entry is used.
            Next1 = resultList.SkipWhile(x => x != result).Skip(1).DefaultIfEmpty(resultList[0]).FirstOrDefault();

            Next2 = resultList.SkipWhile(x => x != Next1).Skip(1).DefaultIfEmpty(resultList[0]).FirstOrDefault();

            string Next3 = resultList.SkipWhile(x => x != Next2).Skip(1).DefaultIfEmpty(resultList[0]).FirstOrDefault();

            // TakeWhile keeps everything before the result, so the last of those is its
            // predecessor: for [A,B,C,D] and C this gives B, and then Prev2 is A. When the result
            // is first, the empty sequence defaults to the last element, D. resultList[0] and the
            // last index are evaluated eagerly, so an empty list throws here.
            Prev1 = resultList.TakeWhile(x => x != result).DefaultIfEmpty(resultList[resultList.Count - 1]).LastOrDefault();

            string Prev2 = resultList.TakeWhile(x => x != Prev1).DefaultIfEmpty(resultList[resultList.Count - 1]).LastOrDefault();




            // Each slot is optional in the Inspector, so a missing Text or Image is skipped. The
            // slots run Prev2, Prev1, result, Next1, Next2, Next3.
            if (Text1 != null)
            {
                Text1.text = Prev2;
            }
            if (Text2 != null)
            {
                Text2.text = Prev1;
            }
            if (Text3 != null)
            {
                Text3.text = result;
            }
            if (ResultText != null)
            {
                ResultText.text = result;
            }
            if (Text4 != null)
            {
                Text4.text = Next1;
            }
            if (Text5 != null)
            {
                Text5.text = Next2;
            }

            if (Text6 != null)
            {
                Text6.text = Next3;
            }

            if (image1 != null)
            {
                image1.color = Static_Function.RouletteColorByResult(Prev2, IsMini);
            }

            if (image2 != null)
            {
                image2.color = Static_Function.RouletteColorByResult(Prev1, IsMini);
            }


            if (image3 != null)
            {

                image3.color = Static_Function.RouletteColorByResult(result, IsMini);
            }

            if (image4 != null)
            {
                image4.color = Static_Function.RouletteColorByResult(Next1, IsMini);
            }

            if (image5 != null)
            {
                image5.color = Static_Function.RouletteColorByResult(Next2, IsMini);
            }

            if (image6 != null)
            {
                image6.color = Static_Function.RouletteColorByResult(Next3, IsMini);
            }

        }

        if (gameType == GameType.LC10)
        {
            // result must be in the list, because IndexOf returns -1 otherwise and indexing
            // resultImages with -1 throws. The list order must match the order of resultImages.
            int resultIndex = Static_ResultList.ResultList_LC10.IndexOf(result);
            if (image1 != null)
            {
                image1.sprite = resultImages[resultIndex];
            }

            if (Text1 != null)
            {
                Text1.text = result;
            }
            if (Text2 != null)
            {
                Text2.text = multiply;
            }
        }

        if (gameType == GameType.LC12)
        {
            int resultIndex = Static_ResultList.ResultList_LC12.IndexOf(result);
            if (image1 != null)
            {
                image1.sprite = resultImages[resultIndex];
            }

            if (Text1 != null)
            {
                Text1.text = result;
            }

            if (Text1 != null)
            {
                Text1.color = Static_Function.LC12ColorByResult(result);
            }


            if (Text2 != null)
            {
                Text2.text = multiply;
            }
            
        }

        if (gameType == GameType.LCHorse)
        {
            int resultIndex = Static_ResultList.ResultList_LC12.IndexOf(result);
            if (image1 != null)
            {
                image1.sprite = resultImages[resultIndex];
            }

            if (Text1 != null)
            {
                Text1.text = result;
            }

            if (Text1 != null)
            {
                Text1.color = Static_Function.LCHorseColorByResult(result);
            }

            if (Text2 != null)
            {
                Text2.text = Static_Function.GetHorseNameByResult(result);
            }

            if (Text3 != null)
            {
                Text3.text = multiply;
            }

            // txtDrawTime is not null-checked, so it must be assigned for this type. The format is
            // a 12-hour clock with a designator, so 14:05:09 shows as 02:05:09 PM.
            txtDrawTime.text = drawTime.ToString("hh:mm:ss tt");
        }

        if (gameType == GameType.Dhas_Ka_Dham)
        {
            int resultIndex = Static_ResultList.ResultList_LC12.IndexOf(result);
            if (image1 != null)
            {
                image1.sprite = resultImages[resultIndex];
            }

            if (Text1 != null)
            {
                Text1.text = result;
            }

            if (Text1 != null)
            {
                Text1.color = Static_Function.LC12ColorByResult(result);
            }


            if (Text2 != null)
            {
                Text2.text = multiply;
            }

        }


    }

    public void HidePreview()
    {
        // The check turns a second call into a no-op.
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }

    }

}
