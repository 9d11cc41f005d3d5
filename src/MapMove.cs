/*
 * Drags a map image with the pointer. A press records the start point, and each frame moves the
 * image by the pointer's travel, converted from screen pixels to canvas units and clamped so the
 * image still covers the canvas. Releasing stores the new resting position as the base for the
 * next drag. While the guide panel is up, guide steps can stop the drag. A press within a second
 * of MoveSleep is ignored. Moving the pointer off the press point tells the home panel the press
 * is not a click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapMove : MonoBehaviour, IPointerDownHandler
{

    private Vector2 OldPosition;

    private float wight;    //UI宽度
    private float hight;    //UI高度

    private float ImageHight;    //图片高度
    private float ImageWight;    //图片宽度

    private float fingerBeginX;//起始坐标
    private float fingerBeginY;//起始坐标
    private float fingerCurrentX;//当前坐标
    private float fingerCurrentY;//当前坐标
    private float fingerSegmentX;//坐标差值
    private float fingerSegmentY;//坐标差值

    private int FINGER_STATE_TOUCH = 1;
    private int fingerTouchState;//状态
    /// <summary>
    /// Left at its default 0, which is also fingerTouchState's initial value, so the first press is
    /// accepted.
    /// </summary>
    private int FINGER_STATE_NULL;

    private float SleepTime;

    private Transform MainTrans;

    private ExplorationSchedule ThisExplorationSchedule;
    void Start()
    {
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        OldPosition = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y);

        wight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        hight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        // Slack is the image size minus the canvas size, and the image centre may move half of it
        // each way. Example: an image 1720 wide on a 720 canvas gives 1000, so x is clamped to
        // ±500.
        ImageHight = (int)this.transform.GetComponent<RectTransform>().sizeDelta.y - hight;
        ImageWight = (int)this.transform.GetComponent<RectTransform>().sizeDelta.x - wight;
        MainTrans = LoadPanel.GetPanelTrans("MainPanel");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        MoveStart();

    }

    public void MoveStart()
    {
        // Presses within one second of MoveSleep are ignored, and a press during a drag keeps the
        // original start point.
        if (Time.time - SleepTime > 1)
        {
            if (fingerTouchState == FINGER_STATE_NULL)
            {
                fingerTouchState = FINGER_STATE_TOUCH;
                fingerBeginX = Input.mousePosition.x;
                fingerBeginY = Input.mousePosition.y;

                if (HomePanel.Me != null)
                {
                    HomePanel.Me.SetIsClick(true);
                }
                else if (HomeFunctionPanel.Me != null)
                {
                    HomeFunctionPanel.Me.SetIsClick(true);
                }
            }

        }
    }

    public void MoveSleep()
    {
        SleepTime = Time.time;
    }

    public void MoveEnd()
    {
        fingerTouchState = FINGER_STATE_NULL;
        OldPosition = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y);
    }


    void Update()
    {
        if (Input.mousePosition.x != fingerBeginX ||
            Input.mousePosition.y != fingerBeginY)
        {
            if (HomePanel.Me != null)
            {
                HomePanel.Me.SetIsClick(false);
            }
            else if (HomeFunctionPanel.Me != null)
            {
                HomeFunctionPanel.Me.SetIsClick(false);
            }
        }
        if (fingerTouchState == FINGER_STATE_TOUCH)
        {


            bool IsMove = true;
            if (LoadPanel.PanelIsActive("GuidePanel"))
            {
                // Guide step 105 stops the drag once the map is within 80 units of (-250, 380) on
                // both axes and advances the guide to 106. Any later step blocks dragging while
                // the guide panel is active.
                if (ThisExplorationSchedule.GuideID == 105)
                {
                    if (HomePanel.Me != null)
                    {
                        if (Mathf.Abs(this.transform.localPosition.x - (-250)) < 80)
                        {
                            if (Mathf.Abs(this.transform.localPosition.y - 380) < 80)
                            {
                                IsMove = false;
                                ThisExplorationSchedule.GuideID = 106;
                                GuidePanel.Me.UpdateTextPosition();
                            }
                        }
                    }
                }
                else if (ThisExplorationSchedule.GuideID > 105)
                {
                    IsMove = false;
                }
            }

            if (IsMove)
            {
                fingerCurrentX = Input.mousePosition.x;
                fingerCurrentY = Input.mousePosition.y;
                fingerSegmentX = fingerCurrentX - fingerBeginX;
                fingerSegmentY = fingerCurrentY - fingerBeginY;
                // Pixel travel is scaled by canvas size over screen size: on a 1080-pixel screen
                // with a 720-wide canvas, a 540-pixel drag moves the image 360 units from where
                // the drag began.
                float TempX = OldPosition.x + fingerSegmentX / Screen.width * wight;
                float TempY = OldPosition.y + fingerSegmentY / Screen.height * hight;
                if (TempX > ImageWight / 2)
                {
                    TempX = ImageWight / 2;
                }
                else if (TempX < -ImageWight / 2)
                {
                    TempX = -ImageWight / 2;
                }
                if (TempY > ImageHight / 2)
                {
                    TempY = ImageHight / 2;
                }
                else if (TempY < -ImageHight / 2)
                {
                    TempY = -ImageHight / 2;
                }
                transform.localPosition = new Vector3(TempX, TempY);
            }
        }

        // On mobile the drag ends whenever no finger is down, so MoveEnd runs on every idle frame.
        // On desktop it ends when the left or right button is released.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount == 0)
            {
                MoveEnd();
            }
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.Mouse1))
            {
                MoveEnd();
            }
        }
    }
}
