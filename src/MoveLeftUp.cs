/*
 * movedLeftUp is true while this UI element is pressed; release sets it false, and Start resets
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveLeftUp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedLeftUp; private void Start() { movedLeftUp = false; } public void OnPointerDown(PointerEventData eventData) { movedLeftUp = true; } public void OnPointerUp(PointerEventData eventData) { movedLeftUp = false; } }
