/*
 * Drags a UI element out of its layout row while an empty placeholder of the same preferred size
 * keeps its slot and follows the pointer's x among the children of placeholderParent; on release
 * the element returns into parentToReturnTo at the placeholder's index. OnBeginDrag must run
 * first, since the other handlers use the placeholder it creates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Transform parentToReturnTo=null;
	public Transform placeholderParent=null;
	GameObject placeholder = null;

	public void OnBeginDrag(PointerEventData eventData)
	{
        Debug.Log("OnBeginDrag");
        // create placeholder slot on drag object source
        placeholder = new GameObject();
		placeholder.transform.SetParent(this.transform.parent);
		// The element must carry a LayoutElement; copying its preferred size with zero flex makes
		// the layout group reserve exactly its footprint.
		LayoutElement le = placeholder.AddComponent<LayoutElement>();
		le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
		le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
		le.flexibleWidth = 0;
		le.flexibleHeight = 0;
        
        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

        // change parent to return
        parentToReturnTo = this.transform.parent;
		placeholderParent = parentToReturnTo;
        // change root 
        this.transform.SetParent(this.transform.parent.parent);
        // cant block movement same item box raycasts
        GetComponent<CanvasGroup>().blocksRaycasts = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
        
        this.transform.position = eventData.position;

		if(placeholder.transform.parent != placeholderParent) {
			placeholder.transform.SetParent(placeholderParent);
		}

		// Takes the first child right of the pointer, else the end; a target after the placeholder
		// drops by one because the placeholder itself is counted: in A, P, B, C with the pointer
		// between B and C, 3 becomes 2.
		int newSiblingIndex = placeholderParent.childCount;
		for(int i=0; i < placeholderParent.childCount; i++) {
			if(this.transform.position.x < placeholderParent.GetChild(i).position.x) {
				newSiblingIndex =i;
				if(placeholder.transform.GetSiblingIndex() < newSiblingIndex) {
					newSiblingIndex--;
				}
				break;
			}
	}

		placeholder.transform.SetSiblingIndex(newSiblingIndex);
	}

	public void OnEndDrag(PointerEventData eventData)
	{

        Debug.Log("OnEndDrag");
        this.transform.SetParent(parentToReturnTo);
        this.transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeholder);
    }
}
