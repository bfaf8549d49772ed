using UnityEngine;

/// <summary>
/// One slot of the converter queue.
/// </summary>
public class NewUIItemConverterEntry : MonoBehaviour
{
}
