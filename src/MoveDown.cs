/*
 * movedDown is true while this UI element is pressed; release sets it false, and Start resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedDown; private void Start() { movedDown = false; } public void OnPointerDown(PointerEventData eventData) { movedDown = true; } public void OnPointerUp(PointerEventData eventData) { movedDown = false; } }
