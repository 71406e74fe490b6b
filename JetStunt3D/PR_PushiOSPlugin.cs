/*
 * Declares an empty MonoBehaviour subclass with no fields or methods.
 */
using UnityEngine;
using NorlaNo;

public class PR_PushiOSPlugin : MonoBehaviour 
{
}
