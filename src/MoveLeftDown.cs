/*
 * movedLeftDown is true while this UI element is pressed; release sets it false, and Start resets
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MoveLeftDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler { public static bool movedLeftDown; private void Start() { movedLeftDown = false; } public void OnPointerDown(PointerEventData eventData) { movedLeftDown = true; } public void OnPointerUp(PointerEventData eventData) { movedLeftDown = false; } }
