/*
 * Base class whose overrides receive the pause and unpause broadcasts.
 */
using UnityEngine;

abstract public class Pausable : MonoBehaviour  {
	abstract public void pause();
	abstract public void unpause();
}
