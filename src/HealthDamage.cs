/*
 * Stores a damaged flag and damage amount, hidden from the Inspector.
 */
using UnityEngine;

public class HealthDamage : MonoBehaviour
{
    #region getterSetterVariables
    [HideInInspector]
    public bool Damaged;
    [HideInInspector]
    public float amount;
    #endregion
}
