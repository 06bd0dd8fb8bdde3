// Stands in for the voice SDK's UISpeechRecognition component, which BRAVANIA.Client adds by name
// to the UIAttach object. No speech is recognised here; the component only exists.
using UnityEngine;

public class UISpeechRecognition : MonoBehaviour
{
}
