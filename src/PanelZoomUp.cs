/*
 * Pops a panel open by scaling itself or its first child from zero to full size each time it is
 * enabled, and can close it on a click. OnEnable picks the transform and starts the zoom, which
 * Update advances.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class PanelZoomUp : MonoBehaviour , IPointerClickHandler
{
    [HideInInspector]
    public enum ZoomObjType
    {
        Self,
        Child
    }
    [HideInInspector]
    public ZoomObjType Zoom_Obj;
    [HideInInspector]
    public enum ClickToClosePanel
    {
        Yes,//0
        No//1
    }
    [HideInInspector]
    public ClickToClosePanel ClickToClose;
    /// <summary>
    /// The zoom ends once tempSpeed passes 0.9, after about 0.9 / Speed seconds: 0.3 at Speed 3,
    /// 1.8 at 0.5.
    /// </summary>
    [HideInInspector][Range(0.5f,20f)]
    public float Speed;
    float tempSpeed;
    bool IsZoomUp;
    Transform tempTrans;

    void Start()
    {
    }

    void Update()
    {
        setZoomUp();
    }

    void OnEnable()
    {
        SwitchZoomType();

        tempSpeed = 0f;
        tempTrans.localScale = Vector3.zero;
        IsZoomUp = true;
    }

    void SwitchZoomType()
    {
        switch(Zoom_Obj)
        {
            case ZoomObjType.Self:tempTrans = transform;break;
            // Child mode needs at least one child for GetChild(0).
            case ZoomObjType.Child:tempTrans = transform.GetChild(0);break;
        }
    }

    void setZoomUp()
    {
        if (IsZoomUp)
        {
            tempSpeed += Speed * Time.deltaTime;
            tempTrans.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, tempSpeed);
            if (tempSpeed > 0.9f)
            {
                tempTrans.localScale = Vector3.one;
                tempSpeed = 0f;
                IsZoomUp = false;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {

        switch (ClickToClose)
        {
            case ClickToClosePanel.Yes:
                // The scale and progress are reset before deactivation, and OnEnable zooms the
                // panel up again next time.
                tempTrans.localScale = Vector3.zero;
                tempSpeed = 0f;
                IsZoomUp = false;
                gameObject.SetActive(false);
                break;
            case ClickToClosePanel.No:break;
        }

    }
}
