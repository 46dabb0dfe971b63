/*
 * A component with no members of its own.
 */
using UnityEngine;

public class GamenetMultiGameOverUnreg : MonoBehaviour
{
}
