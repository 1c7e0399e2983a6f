/*
 * Serializable data holders: a name paired with a float, a pair of GameObjects, and a group
 * holding an array of each.
 */
using UnityEngine;

namespace Extra
{
    [System.Serializable]
    class PropertiesV
    {
        public string Name;
        public float Value;
    }


    [System.Serializable]
    class PropertiesGO
    {
        public GameObject NameObject;
        public GameObject ValueObject;
    }

    [System.Serializable]
    class SharedObjectPropertiesGroup
    {
        public PropertiesGO[] PropertiesGameObject;
        public PropertiesV[] GameObjectValues;
    }
}
