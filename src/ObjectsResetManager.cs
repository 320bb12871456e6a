/*
 * An empty component that only gains scene-wide Instance access from SingletonForScripts.
 */
using UnityEngine;

public class ObjectsResetManager : SingletonForScripts<ObjectsResetManager>
{
}
