/*
 * Runs one step of an on-screen guide. It highlights a scene object found by path and can show a
 * dim mask, a pointing hand and a speech box beside that object. Awake parents the overlay under
 * the UIRoot-tagged object. Start gathers the child parts, and DoGuide copies the step's GuideData
 * into fields and then calls GoOn. GoOn lifts the target and places the hand and the speech box.
 * The lift either raises a button's Canvas and hooks ClickToEnd to it, or covers an image with a
 * transparent button. ClickToEnd or CancelAllGuide later undoes the lift from the fields saved
 * during it, so the restore only works on an instance whose lift already ran.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ZendaRa;
using Spine.Unity;
using System;

public class GuideView_ : MonoBehaviour
{

    /// <summary>
    /// Spine skeleton inside the speech image; RandomAnim and changeAnim switch its AnimationName.
    /// </summary>
    private SkeletonAnimation converstationSkeketon;
    public GameObject elfGameObj;

    /// <summary>
    /// Set to the newest instance in Awake and cleared in OnDestroy only while it still points at
    /// this one.
    /// </summary>
    public static GuideView_ Instance;

    /// <summary>
    /// Prefab cloned by DealWithImage over the target image; its Button click ends the step.
    /// </summary>
    public GameObject transparentButton;

    public Camera mainCamera;
    public Transform uiRoot;

    /// <summary>
    /// Must be assigned before Start runs, since DoGuide reads its Id and GetProperties copies
    /// every step setting from it.
    /// </summary>
    public GuideData guideData;

    public GameObject handGameObj;
    public GameObject personalMaskObj;
    public GameObject converstationImageGameObj;
    public GameObject converstationTextGameObj;
    public GameObject ConverstationRootGameObj;


    /// <summary>
    /// Scene object found through buttonPath; every lift, restore and placement acts on it.
    /// </summary>
    public GameObject hightLightButtonGameObj;

    public string NextID;

    public bool haveAHand;
    public float handRotate;

    public float offsetHand_X;
    public float offsetHand_Y;

    public bool haveAConverstation;
    public float offsetConverstation_X;
    public float offsetConverstation_Y;
    public bool converstationRotate;
    public string converstationContext;

    public bool haveMask;
    public bool isOpaque;

    public bool touchButton;
    public string buttonPath;

    /// <summary>
    /// From here down, these fields hold state saved when the target is lifted so that
    /// DealWithButton(false) or DealWithImage(false) can put it back; they mean nothing before the
    /// matching lift call.
    /// </summary>
    public bool originalButtonHaveCanvas;
    /// <summary>
    /// True when a non-UI target had its renderers re-sorted, false when a UI target got a Canvas
    /// instead.
    /// </summary>
    public bool imageHadBeenChanged;
    /// <summary>
    /// True when ClickToEnd went onto a Button found among the children because the target itself
    /// has no Button.
    /// </summary>
    public bool childButtonHasMyListener;
    public string areaName;
    public string originalNameOfCanva;
    public int originalSortOfCanva;
    public bool originalOverrideSort;
    public bool originalButtonHasGraphicRaycast;
    /// <summary>
    /// Child paths are fixed; Transform.Find returns null for a missing path, so reading
    /// .gameObject would throw. This has to run before DoGuide, which uses the mask, hand and
    /// speech references.
    /// </summary>
    private void GetAllElements()
    {
        personalMaskObj = this.transform.Find("Mask").gameObject;
        handGameObj = this.transform.Find("Hand").gameObject;
        ConverstationRootGameObj = this.transform.Find("Converstation").gameObject;
        converstationImageGameObj = this.transform.Find("Converstation/Image").gameObject;
        converstationSkeketon = this.transform.Find("Converstation/Image/Spine GameObject (player)").GetComponent<SkeletonAnimation>();
        converstationTextGameObj = this.transform.Find("Converstation/Text").gameObject;
    }
    /// <summary>
    /// buttonPath comes from guideData.imagePath and serves both button targets and image targets.
    /// </summary>
    private void GetProperties()
    {
        NextID = guideData.NextID;

        haveAHand = guideData.haveAHand;
        handRotate = guideData.handRotate;

        offsetHand_X = guideData.handOffsetX;
        offsetHand_Y = guideData.handOffsetY;

        touchButton = guideData.touchButton;
        haveAConverstation = guideData.haveAConverstation;

        offsetConverstation_X = guideData.converstationOffsetX;
        offsetConverstation_Y = guideData.converstationOffsetY;
        converstationRotate = guideData.converstationRotate;
        haveMask = guideData.haveAMask;
        isOpaque = guideData.isMaskOpaque;

        buttonPath = guideData.imagePath;
        converstationContext = guideData.converstationContext;

        areaName = guideData.AreaName;
    }
    /// <summary>
    /// The mask shows only when haveMask is set; isOpaque picks 30% black, otherwise its colour has
    /// alpha 0.
    /// </summary>
    private void DealWithMask() 
    {
        Color colorMask = new Color(0, 0, 0, 0.3f);
        Color colorNonMask = new Color(0, 0, 0, 0f);

        personalMaskObj.SetActive(haveMask);
        personalMaskObj.GetComponent<Image>().color = (isOpaque) ? colorMask : colorNonMask;
    }
    /// <summary>
    /// The speech root first moves to the target's world position, then shifts by the offsets in
    /// anchored units. For example, offsets (100, -50) put the box 100 right of and 50 below the
    /// target. converstationRotate turns the image 180° about Y. converstationContext must be
    /// integer text, because int.Parse throws otherwise.
    /// </summary>
    private void DealWithConverStation() 
    {
        
         
        Vector3 BackEuler = new Vector3(0, 180.0f, 0);
        Vector3 FrontEuler = new Vector3(0, 0, 0);
        Transform converstationRoot = ConverstationRootGameObj.GetComponent<Transform>();
        Transform converstationImage = converstationImageGameObj.GetComponent<Transform>();
        Transform hightLight = hightLightButtonGameObj.GetComponent<Transform>();
        converstationImage.eulerAngles = converstationRotate? BackEuler:FrontEuler;
        converstationRoot.position = hightLight.position;

        Vector3 position = converstationRoot.GetComponent<RectTransform>().anchoredPosition;
        position.x += offsetConverstation_X;
        position.y += offsetConverstation_Y;
        converstationRoot.GetComponent<RectTransform>().anchoredPosition = position;
        converstationTextGameObj.GetComponent<XJText>().textKey = int.Parse(converstationContext);
        converstationTextGameObj.GetComponent<XJText>().SetValue();

        RandomAnim();
    }
    /// <summary>
    /// Same placement scheme as the speech box; only the Z angle is replaced by handRotate, while X
    /// and Y are kept.
    /// </summary>
    private void DealWithHand() 
    {
        
        Transform hightLight = hightLightButtonGameObj.GetComponent<Transform>();
        Transform hand = handGameObj.GetComponent<Transform>();
        hand.eulerAngles = new Vector3(hand.eulerAngles.x, hand.eulerAngles.y, handRotate);
        hand.position = hightLight.position;
        Vector3 position = hand.GetComponent<RectTransform>().anchoredPosition;
        position.x += offsetHand_X;
        position.y += offsetHand_Y;
        hand.GetComponent<RectTransform>().anchoredPosition = position;

    }
    //提升按钮层级
    private void DealWithButton(bool LiftUpOrRemove)
    {
        if(LiftUpOrRemove){
            // For an existing Canvas, the layer and order are read after overrideSorting is forced
            // on. originalOverrideSort keeps the earlier flag, so the restore can turn override
            // back off.
            if(hightLightButtonGameObj.HasComponent<Canvas>()){
                originalButtonHaveCanvas = true;

                originalOverrideSort = hightLightButtonGameObj.GetComponent<Canvas>().overrideSorting;
                if (originalOverrideSort) {
                    originalNameOfCanva = hightLightButtonGameObj.GetComponent<Canvas>().sortingLayerName;
                    originalSortOfCanva = hightLightButtonGameObj.GetComponent<Canvas>().sortingOrder;

                }
                else {
                    hightLightButtonGameObj.GetComponent<Canvas>().overrideSorting = true;
                    originalNameOfCanva = hightLightButtonGameObj.GetComponent<Canvas>().sortingLayerName;
                    originalSortOfCanva = hightLightButtonGameObj.GetComponent<Canvas>().sortingOrder;
                }
                hightLightButtonGameObj.GetComponent<Canvas>().sortingLayerName = "GuideLayer";
                hightLightButtonGameObj.GetComponent<Canvas>().sortingOrder = 10;
                // With its own Button, the target gets the listener, plus a GraphicRaycaster if it
                // lacks one; originalButtonHasGraphicRaycast lets the restore remove only a
                // raycaster added here.
                if (hightLightButtonGameObj.HasComponent<Button>())
                {
                    childButtonHasMyListener = false;
                    hightLightButtonGameObj.GetComponent<Button>().onClick.AddListener(ClickToEnd);
                    originalButtonHasGraphicRaycast = hightLightButtonGameObj.HasComponent<GraphicRaycaster>();
                    //中物体上增加组件
                    if (!originalButtonHasGraphicRaycast)
                    {
                        hightLightButtonGameObj.AddComponent<GraphicRaycaster>();
                    }
                }
                else
                {
                    // No Button on the target itself, so the listener goes on the first Button
                    // among its children.
                    childButtonHasMyListener = true;
                    hightLightButtonGameObj.transform.GetComponentInChildren<Button>().onClick.AddListener(ClickToEnd);
                }

            }
            else{
                // No Canvas existed, so one is added here; the restore destroys it again.
                originalButtonHaveCanvas  = false;
                hightLightButtonGameObj.AddComponent<Canvas>();
                
                if(hightLightButtonGameObj.HasComponent<Button>())
                {
                    childButtonHasMyListener = false;
                    hightLightButtonGameObj.AddComponent<GraphicRaycaster>();
                    hightLightButtonGameObj.GetComponent<Button>().onClick.AddListener(ClickToEnd);
                    originalButtonHasGraphicRaycast = false;
                }
                else
                {
                    
                    // Marked true so the restore never destroys a raycaster in this case. A child
                    // Button without its own GraphicRaycaster makes the overlay log and destroy
                    // itself instead of hooking the listener.
                    originalButtonHasGraphicRaycast = true;
                    childButtonHasMyListener = true;
                    if(!hightLightButtonGameObj.GetComponentInChildren<Button>().gameObject.HasComponent<GraphicRaycaster>()){
                        Debugx.LogError("改游戏物体.");
                        Destroy(this.gameObject);
                        return;
                    }
                    hightLightButtonGameObj.GetComponentInChildren<Button>().onClick.AddListener(ClickToEnd);
                }
                // Sorting is set after the button handling because the Canvas was only just added
                // above.
                hightLightButtonGameObj.GetComponent<Canvas>().overrideSorting = true;
                hightLightButtonGameObj.GetComponent<Canvas>().sortingLayerName = "GuideLayer";
                hightLightButtonGameObj.GetComponent<Canvas>().sortingOrder = 10;

            }
        }
        else{
            // Put back the saved layer, order and override flag, then take the listener off
            // whichever Button received it.
            if (originalButtonHaveCanvas)
            {
                hightLightButtonGameObj.GetComponent<Canvas>().sortingLayerName = originalNameOfCanva;
                hightLightButtonGameObj.GetComponent<Canvas>().sortingOrder = originalSortOfCanva;
                hightLightButtonGameObj.GetComponent<Canvas>().overrideSorting = originalOverrideSort;
                if (childButtonHasMyListener)
                {
                    hightLightButtonGameObj.transform.GetComponentInChildren<Button>().onClick.RemoveListener(ClickToEnd);
                }
                else
                {
                    hightLightButtonGameObj.GetComponent<Button>().onClick.RemoveListener(ClickToEnd);
                    if (!originalButtonHasGraphicRaycast)
                    {
                        Destroy(hightLightButtonGameObj.GetComponent<GraphicRaycaster>());
                    }

                }
                
            }
            else//不存在Canvas之前的处理
            {
                if (childButtonHasMyListener)
                {
                    hightLightButtonGameObj.transform.GetComponentInChildren<Button>().onClick.RemoveListener(ClickToEnd);
                }
                else
                {
                    try
                    {
                        hightLightButtonGameObj.GetComponent<Button>().onClick.RemoveListener(ClickToEnd);
                    }
                    catch(Exception e)
                    {

                    }
                    finally
                    {
                        
                    }
                    
                }

                if (!originalButtonHasGraphicRaycast)
                {
                    try
                    {
                        Destroy(hightLightButtonGameObj.GetComponent<GraphicRaycaster>());

                    }
                    catch(Exception e)
                    {
                        return ;

                    }
                    finally
                    {

                    }
                    
                }




                //删除由于链接添加的物体
                Destroy(hightLightButtonGameObj.GetComponent<Canvas>());
            }
            
        }
    }
    //提升图片层级
    private void DealWithImage(bool LiftUpOrRemove)
    {
        Debug.Log("dealwithImage");
        if (LiftUpOrRemove) {
            hightLightButtonGameObj = GameObject.Find(buttonPath);
            if (hightLightButtonGameObj == null)
            {
                Debugx.LogError("Can't find your button");
                return;
            }
            GameObject backGround = GameObject.Instantiate(transparentButton);
            backGround.transform.SetParent(this.transform);
            backGround.transform.localScale = new Vector3(1, 1, 1);
            backGround.transform.position = hightLightButtonGameObj.transform.position;
            backGround.GetComponent<Button>().onClick.AddListener(ClickToEnd);

            // Layer 5 is Unity's built-in UI layer. Such targets get a Canvas, or reuse theirs
            // after saving its sort values, plus a GraphicRaycaster, on layer "UI" at order 101.
            if (hightLightButtonGameObj.layer == 5)// UI物体
            {
                Canvas testCanvas = null;
                testCanvas = hightLightButtonGameObj.GetComponent<Canvas>();
                originalButtonHaveCanvas = testCanvas != null;
                if (testCanvas == null)
                {
                    testCanvas = hightLightButtonGameObj.AddComponent<Canvas>();
                }
                else
                {
                    originalOverrideSort = testCanvas.overrideSorting;
                    originalNameOfCanva = testCanvas.sortingLayerName;
                    originalSortOfCanva = testCanvas.sortingOrder;
                }
                hightLightButtonGameObj.AddComponent<GraphicRaycaster>();
                testCanvas.overrideSorting = true;
                testCanvas.sortingLayerName = "UI";
                testCanvas.sortingOrder = 101;
                imageHadBeenChanged = false;
            }
            else
            {
                // This path expects children named "Canvas" and "Skeleton". If either is missing,
                // Find returns null, the access throws, and the catch re-sorts SpriteRenderers
                // instead.
                try//骨骼物体
                {
                    Canvas skeletonCanvas = hightLightButtonGameObj.transform.Find("Canvas").GetComponent<Canvas>();
                    skeletonCanvas.sortingLayerName = "UI";
                    skeletonCanvas.sortingOrder = 100;

                    hightLightButtonGameObj.transform.Find("Skeleton").GetComponent<MeshRenderer>().sortingLayerName = "UI";
                    hightLightButtonGameObj.transform.Find("Skeleton").GetComponent<MeshRenderer>().sortingOrder = 101;

                    imageHadBeenChanged = true;
                }
                catch
                {
                    hightLightButtonGameObj.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    hightLightButtonGameObj.GetComponent<SpriteRenderer>().sortingOrder = 100;


                    // GetComponentsInChildren includes the target's own renderer, so the root is
                    // set again here.
                    SpriteRenderer[] allRenders = hightLightButtonGameObj.transform.GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer o in allRenders)
                    {
                        o.sortingLayerName = "UI";
                        o.sortingOrder = 100;
                    }
                    imageHadBeenChanged = true;
                }

            }
        }
        else//删除
        {
            
            // The restore writes fixed layers and orders rather than saved ones. On the sprite
            // path the root is first set to order 2, then the loop, which includes the root,
            // leaves it at 1.
            if(imageHadBeenChanged)
            {
                try//骨骼物体
                {
                    hightLightButtonGameObj.transform.Find("Skeleton").GetComponent<MeshRenderer>().sortingLayerName = "Character";
                    hightLightButtonGameObj.transform.Find("Skeleton").GetComponent<MeshRenderer>().sortingOrder = 0;

                    Canvas skeletonCanvas = hightLightButtonGameObj.transform.Find("Canvas").GetComponent<Canvas>();
                    skeletonCanvas.sortingLayerName = "Character";
                    skeletonCanvas.sortingOrder = -1;

                }
                catch
                {
                    hightLightButtonGameObj.GetComponent<SpriteRenderer>().sortingLayerName = "BackGround";
                    hightLightButtonGameObj.GetComponent<SpriteRenderer>().sortingOrder = 2;

                    SpriteRenderer[] allRenders = hightLightButtonGameObj.transform.GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer o in allRenders)
                    {
                        o.sortingLayerName = "BackGround";
                        o.sortingOrder = 1;
                    }
                }

            }else
            {
                // The UI path always added a GraphicRaycaster, so it is always removed here. The
                // Image colour is reset to opaque white, so the target must carry an Image.
                Destroy(hightLightButtonGameObj.GetComponent<GraphicRaycaster>());
                if (originalButtonHaveCanvas)
                {
                    hightLightButtonGameObj.GetComponent<Canvas>().sortingLayerName = originalNameOfCanva;
                    hightLightButtonGameObj.GetComponent<Canvas>().sortingOrder = originalSortOfCanva;
                    hightLightButtonGameObj.GetComponent<Canvas>().overrideSorting = originalOverrideSort;
                }
                else
                {
                    Destroy(hightLightButtonGameObj.GetComponent<Canvas>());
                }
                hightLightButtonGameObj.GetComponent<Image>().color = new Vector4(1, 1, 1, 1);
            }
        }
    }
    /// <summary>
    /// touchButton picks the same restore branch that GoOn used for the lift. Image steps also post
    /// GUIDE_EVENT_BLOCK with the Id and area, and every step posts GUIDE_EVENT_END with its full
    /// data. Destruction waits 0.05 seconds.
    /// </summary>
    public void ClickToEnd()
    {

        if (!touchButton)
        {
            Debugx.Log("blockEvent");
            Singleton<XJEventManager>.Instance.PostNotification("GUIDE_EVENT_BLOCK", this, new GuideEvent(guideData.Id,areaName));
            DealWithImage(false);
        }
        else
        {
            DealWithButton(false);
        }

        Singleton<XJEventManager>.Instance.PostNotification("GUIDE_EVENT_END", this, new GuideEvent(guideData));

        Debugx.Log("GuidePartEnd");
        Destroy(this.gameObject,0.05f);
    }
    public void DoGuide() {
        // For this Id nothing is read, lifted or placed.
        if ("11005".Equals(guideData.Id))
        {
            return;
        }
        GetProperties();
        DealWithMask();
        // GameObject.Find only matches active objects, so an inactive target counts as not found.
        hightLightButtonGameObj = GameObject.Find(buttonPath);
        GoOn();
    }
    /// <summary>
    /// Polls each frame until the path resolves, calls GoOn once, and exits because the loop
    /// condition then fails.
    /// </summary>
    private IEnumerator StopOnceFrame()
    {
        hightLightButtonGameObj = GameObject.Find(buttonPath);
        while (hightLightButtonGameObj == null)
        {
            hightLightButtonGameObj = GameObject.Find(buttonPath);
            if (hightLightButtonGameObj != null)
            {
                GoOn();
            }
            else
            {
                yield return null;                    
            }
        }

    }
    /// <summary>
    /// A missing target logs and destroys the overlay. Otherwise the lift runs before the hand and
    /// the speech box, which both read the target's position. stillGet then places both once more.
    /// </summary>
    private void GoOn()
    {
        if (hightLightButtonGameObj == null)
        {
            Debugx.LogError("ID " + guideData.Id + " Can't find your button  " + buttonPath);
            Destroy(this.gameObject);
            return;
        }
        if (touchButton)
        {
            Debugx.Log(Instance);
            Debugx.Log("DealWithButton");
            DealWithButton(true);
        }
        else
        {
            Debugx.Log("DealWithImage");
            DealWithImage(true);
        }

        if (haveAHand)
        {
            handGameObj.SetActive(true);
            DealWithHand();
        }
        else
        {
            handGameObj.SetActive(false);
        }
        if (haveAConverstation)
        {
            ConverstationRootGameObj.SetActive(true);
            DealWithConverStation();
        }
        else
        {
            ConverstationRootGameObj.SetActive(false);
        }
       
        StartCoroutine(stillGet());
    }
    private void Update()
    {
        // The Space key snaps the hand onto the target, without applying the hand offsets.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            handGameObj.transform.position = hightLightButtonGameObj.transform.position;
        }

    }
    /// <summary>
    /// Awake has already parented the overlay, so placement here runs under UIRoot.
    /// </summary>
    void Start()
    {
        GetAllElements();
        DoGuide();
        Button cancel = transform.findComponentInChildren<Button>("CancelGuide");
        // Only this Id keeps the cancel button, wired to CancelAllGuide; every other step hides
        // it.
        if ("11001".Equals(guideData.Id))
        {
            cancel.onClick.AddListener(CancelAllGuide);
        }
        else
        {
            cancel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Objects tagged "UIRoot" and "MainCamera" must exist. SetParent with false keeps local
    /// values, and the local position is then zeroed.
    /// </summary>
    void Awake()
    {
        Instance = this;
        uiRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        this.transform.SetParent(uiRoot, false);
        this.transform.localPosition = new Vector3(0, 0, 0);
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    void OnDestroy()
    {
        // Stops an older overlay being destroyed later from clearing a newer instance's reference.
        if (Instance == this)
        {
            Instance = null;
        }
        StopCoroutine("stillGet");
    }
    /// <summary>
    /// Next(1, 4) excludes the upper bound, so x is 1, 2 or 3. Each case plays an opening
    /// animation, then changeAnim switches to "player2" after a fixed delay.
    /// </summary>
    private void RandomAnim()
    {
        System.Random r = new System.Random();
        int x = r.Next(1, 4);
        switch (x)
        {
            case 1:
                converstationSkeketon.AnimationName = ("player");
                StartCoroutine(changeAnim(1.667f));
                break;
            case 2:
                converstationSkeketon.AnimationName = ("player3");
                StartCoroutine(changeAnim(1.667f));
                break;
            case 3:
                converstationSkeketon.AnimationName = ("player4");
                StartCoroutine(changeAnim(1.5f));
                break;
                
        }
    }

    IEnumerator changeAnim(float time)
    {
        yield return Yielders.GetWaitForSeconds(time);
        converstationSkeketon.AnimationName = ("player2");
        
    }
    /// <summary>
    /// Waits one frame's worth of delta time, then repeats the hand and speech placement from the
    /// target's position at that moment. It runs whatever haveAHand and haveAConverstation say, so
    /// hidden objects are moved too.
    /// </summary>
    IEnumerator stillGet()
    {
        yield return new WaitForSeconds(Time.deltaTime);
        while (hightLightButtonGameObj == null)
        {
            yield return null;
        }
        handGameObj.transform.position = hightLightButtonGameObj.transform.position;
        Transform hand = handGameObj.GetComponent<Transform>();
        hand.eulerAngles = new Vector3(hand.eulerAngles.x, hand.eulerAngles.y, handRotate);

        Vector3 position = hand.GetComponent<RectTransform>().anchoredPosition;
        position.x += offsetHand_X;
        position.y += offsetHand_Y;
        hand.GetComponent<RectTransform>().anchoredPosition = position;

        //会话框
        Vector3 BackEuler = new Vector3(0, 180.0f, 0);
        Vector3 FrontEuler = new Vector3(0, 0, 0);
        Transform converstationRoot = ConverstationRootGameObj.GetComponent<Transform>();
        Transform converstationImage = converstationImageGameObj.GetComponent<Transform>();
        Transform hightLight_ = hightLightButtonGameObj.GetComponent<Transform>();
        converstationImage.eulerAngles = converstationRotate ? BackEuler : FrontEuler;
        converstationRoot.position = hightLight_.position;

        Vector3 position_ = converstationRoot.GetComponent<RectTransform>().anchoredPosition;
        position_.x += offsetConverstation_X;
        position_.y += offsetConverstation_Y;
        converstationRoot.GetComponent<RectTransform>().anchoredPosition = position_;
        converstationTextGameObj.GetComponent<XJText>().textKey = int.Parse(converstationContext);
        converstationTextGameObj.GetComponent<XJText>().SetValue();
        
        StopCoroutine("stillGet");
    }
    /// <summary>
    /// Undoes the lift as ClickToEnd does, then writes 0 to the PlayerPrefs float keyed by every
    /// guide Id in GameData. It sets the two int flags to 1 and destroys the overlay at once,
    /// without posting GUIDE_EVENT_END.
    /// </summary>
    public void CancelAllGuide() {
        if (!touchButton)
        {
            Debugx.Log("blockEvent");
            Singleton<XJEventManager>.Instance.PostNotification("GUIDE_EVENT_BLOCK", this, new GuideEvent(guideData.Id, areaName));
            DealWithImage(false);
        }
        else
        {
            DealWithButton(false);
        }
        for (int i = 0; i < GameData.Instance.guideDataList.Count; i++)
        {
            PlayerPrefs.SetFloat(GameData.Instance.guideDataList[i].Id, 0);
        }
        PlayerPrefs.SetInt("directover", 1);
        PlayerPrefs.SetInt("CompoundOver", 1);
        Destroy(this.gameObject);
    
    }

}
