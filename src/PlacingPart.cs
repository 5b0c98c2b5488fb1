/*
 * Lets the player drag an audio slice onto a slot. The answer is kept in AudioSlicer.ans, indexed
 * by slot, holding the placed slice's id or -1 when the slot is empty. During a drag, each frame
 * frees the slot this piece held, stops playback, and raycasts at the piece's position to
 * highlight the slot beneath it. On release the piece snaps into that slot if the slot is empty,
 * then calls StartCheck(true). The Effect child is visible while this slice is the one playing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class PlacingPart : MonoBehaviour 
{
    private SlicePlace place;
    private DragObj dragObj;

    public Text hint;

    /// <summary>
    /// Slot index this piece occupies, or -1 when unplaced; kept so the slot can be emptied when
    /// the piece is picked up again.
    /// </summary>
    private int placedTo = -1;

    [HideInInspector]
    public int sliceID;
    [HideInInspector]
    public Image image;

    private RectTransform effect;
    private RectTransform thisRect;

    public void ShowHint()
    {
        StartCoroutine(ShowingHint());
    }

    IEnumerator ShowingHint()
    {
        hint.gameObject.SetActive(true);
        // The displayed number is one-based: sliceID 0 shows 1.
        hint.text = (sliceID+1).ToString();
        yield return new WaitForSeconds(3);
        hint.gameObject.SetActive(false);
    }
	// Use this for initialization
	void Awake () 
    {
        // Needs a child named Effect with a RectTransform, plus DragObj and Image components on
        // this object.
        effect = transform.Find("Effect").GetComponent<RectTransform>();
        thisRect = GetComponent<RectTransform>();
        dragObj = GetComponent<DragObj>();
        image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () 
    {


        if(dragObj.dragging)
        {
            AudioSlicer.instance.StartCheck(false);
           

            if (placedTo!=-1)
            {
                print("doing");
                AudioSlicer.ans[place.sliceID] = -1;
                placedTo = -1;
            }
            AudioSlicer.instance.audioSource.Stop();
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem eventSys = EventSystem.current;
            PointerEventData pointerData = new PointerEventData(eventSys);

            pointerData.position = transform.position;

            eventSys.RaycastAll(pointerData,results);

            // Stops at the first hit tagged Place. A non-Place hit before it clears the previous
            // highlight and sign. When nothing at all is hit, place keeps its last slot.
            if(results.Count>0)
            {
                foreach (RaycastResult res in results)
                {
                    if (res.gameObject.CompareTag("Place"))
                    {
                        place = res.gameObject.GetComponent<SlicePlace>();
                        place.image.color = Color.white;
                        break;
                    }
                    else if(place!=null)
                    {
                        place.image.color = Color.black;
                        place.sign.gameObject.SetActive(false);
                        place = null;
                    }
                }
            }
        }

        if(AudioSlicer.instance.audioSource.isPlaying && AudioSlicer.instance.slicePlayed == this.sliceID)
        {
            effect.gameObject.SetActive(true);
        }

        else
        {
            effect.gameObject.SetActive(false);
        }
	}

    public void OnMouseUp()
    {

        // Snaps only into an empty slot; if the slot is taken, the piece stays where it was
        // dropped and placedTo stays -1.
        if(place != null && AudioSlicer.ans[place.sliceID] == -1)
        {
            placedTo = place.sliceID;
            transform.position = place.transform.position;
            transform.rotation = Quaternion.identity;
            AudioSlicer.ans[place.sliceID] = sliceID;
            print(AudioSlicer.ans[place.sliceID]);
            AudioSlicer.instance.StartCheck(true);
            return;
        }
    }

    public void PlayAnimation()
    {

        // Starts the effect at the left edge and tweens it to the right edge over one slice's
        // duration. Example: a 10 s clip in 5 slices moves it across in 2 s. DOKill stops any
        // earlier tween first.
        effect.localPosition = new Vector2(-thisRect.sizeDelta.x/2, 0);
        print(effect.gameObject);
        effect.gameObject.SetActive(true);
        effect.DOKill();
        effect.DOLocalMoveX(thisRect.sizeDelta.x/2, AudioSlicer.instance.clipToSlice.length/AudioSlicer.instance.sliceCount, false);
    }
}
