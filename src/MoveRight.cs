/*
 * movedRight is true while this UI element is pressed; release sets it false, and Start resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveRight : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedRight; private void Start() { movedRight = false; } public void OnPointerDown(PointerEventData eventData) { movedRight = true; } public void OnPointerUp(PointerEventData eventData) { movedRight = false; } }
