/*
 * Holds an entity type name and an initialisation data string as inspector fields.
 */
using UnityEngine;

public class LogicEntityTagger : MonoBehaviour
{
	public string EntityType;
    public string InitData;
}
