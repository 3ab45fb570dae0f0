/*
 * An empty state machine behaviour that overrides no callbacks.
 */
using UnityEngine;

public class BehaviourScript : StateMachineBehaviour
{
}
