/*
 * Declares a click handler that receives the clicked GameObject.
 */
using UnityEngine;

public interface ISelector
{
    void OnClick(GameObject go);
}
