/*
 * Holds only an entity type name, set in the inspector or by code.
 */
using UnityEngine;

public class PropertiesComponent : MonoBehaviour
{
    public string EntityType;
}
