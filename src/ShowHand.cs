/*
 * Moves a tutorial pointer along fixed screen paths with a trail effect. Init must come before
 * Tweening, and PointsList needs two entries because both index 0 and index 1 are read. Tweening
 * loops: it jumps to a start point, moves linearly for one second, hides the trail and restarts.
 * While enabled, a "GoldRefresh" event either reroutes that loop or, once two monsters are owned,
 * ends the guide. All moves share the tween field, so each new path kills the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using ZendaRa;

public class ShowHand : MonoBehaviour
{
    private string[] OwnMonsterList;

    private List<Vector3> PointsList;
    private Tweener tween;

    private bool isBuy;

    private int count;

    private GameObject particleObject;

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("GoldRefresh", ShowNextDirector);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("GoldRefresh", ShowNextDirector);
    }
    void Start()
    {
        isBuy = false;
        count = 0;
        // Start resets the demo step counter and the purchase flag.
        particleObject = transform.Find("New_TUOWEI").gameObject;
    }

    public void Init(List<Vector3> PointsList)
    {
        this.PointsList = PointsList;
        OwnMonsterList = GameData.Instance.profileList[0].AlreadyOwnedMonster;
    }

    public void Tweening()
    {
        transform.Find("New_TUOWEI").gameObject.SetActive(true);
        // If no monster is owned the loop starts at point 0, otherwise at point 1.
        if (OwnMonsterList.Length == 0)
        {
            transform.position = PointsList[0];
            // The Vector2 target converts to a Vector3 with z = 0.
            tween = transform.DOMove(new Vector2(4.0f, 2.4f), 1f).SetEase(Ease.Linear);
            // Restarting from OnComplete keeps the loop running until the tween is killed or the
            // object is destroyed.
            tween.OnComplete(() => { 
                transform.Find("New_TUOWEI").gameObject.SetActive(false);
                Tweening();
            });
        }
        else
        {
            transform.position = PointsList[1];
            tween = transform.DOMove(new Vector2(5.0f, 2.4f), 1f).SetEase(Ease.Linear);
            tween.OnComplete(() => {
                transform.Find("New_TUOWEI").gameObject.SetActive(false);
                Tweening();
            });
        }
    }

    void ShowNextDirector(object sender, System.EventArgs args)
    {
        StartCoroutine(ShowNext());
    }

    IEnumerator ShowNext()
    {
        // This waits one frame before reading the owned-monster list.
        yield return null;
        transform.Find("New_TUOWEI").gameObject.SetActive(true);

        OwnMonsterList = GameData.Instance.profileList[0].AlreadyOwnedMonster;
        // Killing the running loop stops its OnComplete from restarting Tweening alongside the new
        // path.
        tween.Kill();
        // For example, after the first purchase Length is 1, so the pointer loops from point 1 to
        // (5, 2.4). At Length 2 the guide ends.
        if (OwnMonsterList.Length < 2)
        {
            transform.position = PointsList[1];
            tween = transform.DOMove(new Vector2(5.0f, 2.4f), 1f).SetEase(Ease.Linear);
            tween.OnComplete(() => {
                transform.Find("New_TUOWEI").gameObject.SetActive(false);
                transform.position = PointsList[1];
                Tweening();
            });
        }
        else
        {
            // Destroy is deferred to the end of the frame, so the lines below still run. They save
            // the "directover" flag, call BanButton and BanRayCast with true on the listed paths
            // and post the next guide event.
            Destroy(gameObject);
            PlayerPrefs.SetInt("directover", 1);
            MonsterLabView.Instance.gameObject.BanButton(new string[] { "Quit_Button", "MonsterIllustration", "OwnedMonsterPanel/Pages/LastPage", "OwnedMonsterPanel/Pages/NextPage" }, true);
            HomeSceneMainMenuView.Instance.gameObject.BanButton(new string[] { "gold/buycoin", "video/buycoin" }, true);
            MonsterLabView.Instance.gameObject.BanRayCast(new string[] { "ComposePanel/12", "ComposePanel/13","16" }, true);

            GuideEvent guideEvent = new GuideEvent("11002");
            Singleton<XJEventManager>.Instance.PostNotification("GUIDE_EVENT_START", null, guideEvent);
        }
    }

    /// <summary>
    /// The steps are traced by count. At 0 the pointer moves from (4, 2.4) to (-1.6, -1.1), and
    /// OnComplete sets count to 1 and recurses. Step 1 moves from (5, 2.4) to (1.9, -1.1). At 2 the
    /// method saves "CompoundOver" and destroys the pointer. Since count only changes inside
    /// callbacks, each call runs just one block.
    /// </summary>
    public void ShowCompound()
    {
        transform.Find("New_TUOWEI").gameObject.SetActive(true);
        tween.Kill();
        if (count==0)
        {
            transform.position = new Vector3(4.0f, 2.4f, 0.0f);
            tween = transform.DOMove(new Vector2(-1.6f, -1.1f), 1f).SetEase(Ease.Linear);
            tween.OnComplete(() => {
                count += 1;
                transform.Find("New_TUOWEI").gameObject.SetActive(false);
                ShowCompound();
            });
        }
        if (count == 1)
        {
            transform.position = new Vector3(5.0f, 2.4f, 0.0f);
            tween = transform.DOMove(new Vector2(1.9f, -1.1f), 1f).SetEase(Ease.Linear);
            tween.OnComplete(() => { 
                count += 1;
                transform.Find("New_TUOWEI").gameObject.SetActive(false); 
                ShowCompound();
            });
        }
        if (count == 2)
        {
            PlayerPrefs.SetInt("CompoundOver", 1);
            Destroy(gameObject);
        }
    }

}
