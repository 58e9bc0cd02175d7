/*
 * This enumerates the pointer kinds, mouse and touch, with fixed integer values.
 */
using UnityEngine;

namespace Rewired.Integration.UnityUI {
	public enum PointerEventType {
		Mouse = 0,
		Touch = 1
	}
}
