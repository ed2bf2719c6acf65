/*
 * movedRightDown is true while this UI element is pressed; release sets it false, and Start resets
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveRightDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedRightDown; private void Start() { movedRightDown = false; } public void OnPointerDown(PointerEventData eventData) { movedRightDown = true; } public void OnPointerUp(PointerEventData eventData) { movedRightDown = false; } }
