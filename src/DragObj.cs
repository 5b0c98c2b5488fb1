/*
 * Lets an object follow the pointer, working in screen space when it has a RectTransform and in
 * world space through the main camera otherwise. OnMouseDown records the grab offset and raises
 * the object above the others, OnMouseDrag moves it while keeping that offset, and OnMouseUp can
 * return it to its start, restores its layering and can re-tilt it.
 */
using UnityEngine;

public class DragObj : MonoBehaviour {

    public bool dragging {
        get { return _dragging; }
    }

    public bool backToStartPos;

    bool _dragging = false;
    Vector2 delta;
    Vector2 startPos;

    SpriteRenderer spriteRenderer;
    string sortingLayer;
    RectTransform rectTransform;

    public bool resetRotation;

    void Start () {
        // The start position is captured once, so backToStartPos always returns the object to
        // where it stood at Start.
        startPos = transform.position;
        spriteRenderer = GetComponent<SpriteRenderer>();
        rectTransform = GetComponent<RectTransform>();
    }
	
	public void OnMouseDown()
    {
        _dragging = true;
        if(resetRotation){
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        if (rectTransform != null)
        {
            // The grab offset keeps the point under the finger fixed instead of snapping the
            // object's centre to it.
            delta = Input.mousePosition - transform.position;
            rectTransform.SetAsLastSibling();
        }
        else
        {
            delta = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            // The sorting layer is saved before it is set to "Last", so OnMouseUp restores it.
            sortingLayer = spriteRenderer.sortingLayerName;
            spriteRenderer.sortingLayerName = "Last";
        }
    }
	

    public void OnMouseDrag()
    {
        if (rectTransform == null)
        {
            transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - delta;
        }
        else
        {
            transform.position = (Vector2)Input.mousePosition - delta;
        }
    }

    public void OnMouseUp()
    {
        if (backToStartPos)
        {
            transform.position = startPos;
        }
        if (rectTransform == null)
        {
            spriteRenderer.sortingLayerName = sortingLayer;
        }
        if(resetRotation){
            // Dropping gives the object a fresh random tilt of up to 30 degrees.
            transform.rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-30f, 30f));
        }
        _dragging = false;
    }
}
