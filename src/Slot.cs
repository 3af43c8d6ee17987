/*
 * A drop target that holds at most one letter tile, as its first child. In slide mode (getMode 0),
 * a drop onto an empty slot moves the dragged tile under this slot and centres it, then sends
 * HasChanged up the hierarchy to an IHasChanged such as Inventory. Drops onto an occupied slot,
 * and all drops in tap mode, are ignored. Update copies the ChangeColor gradient colour onto the
 * slot's Image every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Slot : MonoBehaviour, IDropHandler
{
    public GameObject item
    {
        get {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }
    ChangeColor c;
    // Use this for initialization
    void Start()
    {
        c = FindObjectOfType<ChangeColor>();
    }

    #region IDropHandler implementation

    public void OnDrop(PointerEventData eventData)
    {
        if (MyPref.getMode() == 1)
            return;
        if (!item)
        {
            DragHandeler.itemBeingDragged.transform.SetParent(transform);
            DragHandeler.itemBeingDragged.transform.localPosition = Vector3.zero;
            // ExecuteHierarchy starts at this slot and goes up through its parents to the first
            // object that handles IHasChanged.
            ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x, y) => x.HasChanged());
        }
    }

    #endregion
    private void Update()
    {
        this.GetComponent<Image>().color = c.yourGradientMaterial.color;
    }
}
