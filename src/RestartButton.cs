/*
 * Shows a loading panel while two separate loads run, crosspromo data and a spreadsheet book, and
 * appends a status line for each to charText along with every row of the characters sheet. The
 * panel hides only once both have reported, whichever finishes last.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class RestartButton : MonoBehaviour {

    [SerializeField]
    GameObject loadingPanel;

    [SerializeField]
    Text charText;

    [SerializeField]
    string bookId;

    bool adsLoaded;
    bool balanceLoaded;

    [Serializable]
    public class CharInfo {
        public string name;
        public int age;
        public float health;
    }

    void Start() {
        charText.text = "Загрузка данных..\n";
    }

    /// <summary>
    /// Registers the listener before fetching; OnDisable removes it so a disabled button gets no
    /// crosspromo callbacks.
    /// </summary>
    void OnEnable() {
        loadingPanel.SetActive(true);
        CytarexCrossPromo.AddOnLoadListener(OnAdsLoad);
        EXoLoaderController.FetchBook(bookId, OnLoad);
    }

    void OnDisable() {
        CytarexCrossPromo.RemoveOnLoadListener(OnAdsLoad);
    }

    void OnAdsLoad(bool ok) {
        charText.text += !ok ? "Не загружены данные по Crosspromo и Youtube\n" : "Загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;
        if (balanceLoaded) {
            loadingPanel.SetActive(false);
        }
    }

    void OnLoad(string id, bool succsess) {
        // Ignores callbacks for other book ids. A null sheet is reported as no data, with wording
        // chosen by whether the cloud was reached; each row shows as "index - name (age) health".
        if (id == bookId) {
            CharInfo[] chars = EXoLoaderController.ReadSheet<CharInfo>(bookId, "characters");
            if (chars != null) {
                charText.text += !succsess ? "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n" : "Облако доступно\nЗагружены данные из <b>облака</b>\n";
                for (int i = 0; i < chars.Length; i++) {
                    charText.text += i + " - " + chars[i].name + " (" + chars[i].age + ") <color=red>" + chars[i].health + "</color>\n";
                }
            } else {
                charText.text += !succsess ? "<color=red>Облако недоступно</color>\nДанных в файле нет\n" : "Облако доступно\nДанных нет\n";
            }
            balanceLoaded = true;
            if (adsLoaded) {
                loadingPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Scene 0 loads with the panel already shown.
    /// </summary>
    public void Restart() {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(0);
    }

    public void Reward() {
        charText.text = "Reward\n";
    }
}
