/*
 * movedLeft is true while this UI element is pressed; release sets it false, and Start resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveLeft : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedLeft; private void Start() { movedLeft = false; } public void OnPointerDown(PointerEventData eventData) { movedLeft = true; } public void OnPointerUp(PointerEventData eventData) { movedLeft = false; } }
