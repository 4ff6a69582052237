/*
 * Lazily located singleton that spawns floating text labels. PrintText instantiates textPrefab,
 * sets its Text and places it under this object at local position (130, 0, 0).
 */
using UnityEngine;
using UnityEngine.UI;
public class FloatedText : MonoBehaviour
{
    private static FloatedText _instance;

    public static FloatedText Instance
    {
        get
        {
            if (_instance == null)
            {
                // Instance stays null if no FloatedText exists in the scene.
                _instance = FindObjectOfType<FloatedText>();
                if (_instance == null)
                {
                    _instance = FindObjectOfType<FloatedText>();
                }
            }

            return _instance;
        }
    }
    public Object textPrefab;
    public void PrintText(string inputText) {
        GameObject newText;
        // textPrefab must be a GameObject with a Text component; otherwise the cast gives null and
        // the next line throws.
        newText = Instantiate(textPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        newText.GetComponent<Text>().text = inputText;
        newText.transform.SetParent(transform);
        newText.transform.localPosition = new Vector3(130, 0, 0);
      
        
    
    }
}
