/*
 * Lets the pointer drag an object unless GamePlay.isHand or isLocked is set. OnDrag moves it to
 * the pointer's world position, and Update then clamps it each frame into a viewport box spanning
 * 35–60% of width and 48–85% of height.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragScript : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
	
	/// the object is locked
	public bool isLocked=false;

   
    /// update position
    /// 
	void Update(){

        if (GamePlay.isHand ||isLocked)
            return ;

        // The z difference serves as the depth for the viewport conversions, so the clamp box is
        // measured at the object's own depth.
        float distance_to_screen = (transform.position - Camera.main.transform.position).z;
        float xmin =Camera.main.ViewportToWorldPoint(new Vector3(0.35f, 0, distance_to_screen)).x;
        float xmax =Camera.main.ViewportToWorldPoint(new Vector3(0.6f, 0, distance_to_screen)).x;
        float ymin =Camera.main.ViewportToWorldPoint(new Vector3(0, 0.48f, distance_to_screen)).y;
        float ymax =Camera.main.ViewportToWorldPoint(new Vector3(0, 0.85f, distance_to_screen)).y;
        transform.position =new Vector3( Mathf.Clamp(transform.position.x,xmin , xmax),Mathf.Clamp(transform.position.y, ymin, ymax),transform.position.z);

    }

  

	public void OnBeginDrag(PointerEventData eventData) {
	}
	

	public void OnDrag(PointerEventData eventData) {
        if (GamePlay.isHand || isLocked)
            return;
        Vector3 pos = Input.mousePosition;
        // The pointer is projected 10 units in front of the camera.
        pos.z = 10;
        transform.position=Camera.main.ScreenToWorldPoint(pos);
	}


	public void OnEndDrag(PointerEventData eventData) {
	}
}
