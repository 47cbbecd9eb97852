using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The gas pedal: touched from pointer down to pointer up.
/// </summary>
public class GasScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool touched = false;

	public void OnPointerDown (PointerEventData eventData) {
		touched = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		touched = false;
	}

	public virtual float GetMotor () {
		return touched ? 1f : 0f;
	}
}
