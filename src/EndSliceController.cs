/*
 * Component with no members; its only effect is being present on a GameObject.
 */
using UnityEngine;

public class EndSliceController : MonoBehaviour {
}
