/*
 * Declares an empty Unity component class with no fields, methods or behaviour.
 */
using UnityEngine;

public class MineirosPool : MonoBehaviour {

}
