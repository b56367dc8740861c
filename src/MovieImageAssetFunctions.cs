using UnityEngine;

// Movie and image assets on "Body"; Main_VB and orientationFunctions keep a reference to it.
[System.Serializable]
public class MovieImageAssetFunctions : MonoBehaviour
{
}
