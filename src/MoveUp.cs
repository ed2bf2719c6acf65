/*
 * movedUp is true while this UI element is pressed; release sets it false, and Start resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveUp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedUp; private void Start() { movedUp = false; } public void OnPointerDown(PointerEventData eventData) { movedUp = true; } public void OnPointerUp(PointerEventData eventData) { movedUp = false; } }
