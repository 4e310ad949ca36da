/*
 * Wires a chapter button so that a click hides its second child if it is shown, then passes the id
 * given at setup to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MapChapterBtn : MonoBehaviour
{
    private Button actionButton;
 
    public void Initialize(int id,Action<int> callback)
    {
        actionButton = GetComponent<Button>();
        actionButton.onClick.AddListener(() => {
            if(actionButton.transform.GetChild(1).gameObject.activeSelf)
            {
                actionButton.transform.GetChild(1).gameObject.SetActive(false);
            }
            callback(id);
        });
    }

}
