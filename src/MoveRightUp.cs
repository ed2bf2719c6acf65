/*
 * movedRightUp is true while this UI element is pressed; release sets it false, and Start resets
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveRightUp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedRightUp; private void Start() { movedRightUp = false; } public void OnPointerDown(PointerEventData eventData) { movedRightUp = true; } public void OnPointerUp(PointerEventData eventData) { movedRightUp = false; } }
