/*
 * Builds an on-screen debug console at runtime. It has a scrollable log panel on the left, a grid
 * of info modules on the right, and a small button that shows or hides them on a double tap. Awake
 * creates all UI from code, restores saved log entries from PlayerPrefs, then subscribes to
 * Unity's log callback. That callback feeds each message through HandleUnityLog and PrintMessage
 * into textList. Displayed entries are indexed by visibleLogs and drawn with pooled Text objects;
 * ChangeMode and SetVisible rebuild that set, and UpdateLogPositions restacks it after each
 * change. Each frame Update ages temporary logs and refreshes modules, which read and write
 * component fields by reflection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Reflection;

#region Обязательно

/// <summary>
/// Holds all console state on one component; its UI objects are created as children in Awake, and
/// Instance returns one found in the scene.
/// </summary>
public class Console : MonoBehaviour
{
    /// <summary>
    /// Empty base so a Module can keep any of the inspector config types in its info field; each
    /// module casts it back to the type it was built from.
    /// </summary>
    [System.Serializable]
	public class Info {}
	
    #region SystemVariables
	public enum SystemVariableType
	{
		FPS,
		TimeScale
	}
	/// <summary>
	/// Picks one built-in module; any value other than TimeScale builds an FPS module, and a second
	/// entry of the same kind is skipped with an error.
	/// </summary>
	[System.Serializable]
	public class SystemVariableListener : Info 
	{
		public SystemVariableType type;
	}
	#endregion
	
    #region Console Variables(int float string) + Actions (кнопки и действия)
	public enum VariableType
	{
		Int,
		Float,
		String,
		Bool
	}
	/// <summary>
	/// Points a module at a public field by component type name and field name; the field's runtime
	/// type must match type exactly, since values are unboxed with a direct cast.
	/// </summary>
	[System.Serializable]
	public class VariableListener : Info 
	{
		public string variableName; //Название переменной, за которой следить
		public string className; //Название класса, в котором переменная
		public VariableType type; //Тип переменной
		public GameObject gameObject; //GameObject, к которому привязан класс
		public float editSensivity = 1; //Чувствительность при изменении. Добавляется (+ или -) к int или float
	}
	
	[System.Serializable]
	public class ButtonAction : Info //Некоторые действия, которые можно будет регулировать из консоли только вручную из инспектора
	{
		public string buttonText; //Текст кнопки
		public UnityEvent action; //Само действие
	}
    #endregion
	
	
	//КОНФИГ СЛУШАТЕЛЕЙ
	[SerializeField]
	public SystemVariableListener[] vSystems;
	/// <summary>
	/// Each listener becomes one module: String ones are display-only, all other types get increase
	/// and decrease buttons.
	/// </summary>
	[SerializeField]
	public VariableListener[] vListeners;
	[SerializeField]
	public ButtonAction[] vButtons;
	
	
	#region Минимальные регулируемые характеристики
	/// <summary>
	/// Height in pixels of one text row; a log with 3 rows gets a 54-pixel box and pushes the next
	/// log down by 54.
	/// </summary>
	private const float LOG_HEIGHT = 18;
	/// <summary>
	/// Saved slots run from 0 to LOG_SAVE_MAX, so up to 101 entries are kept in PlayerPrefs.
	/// </summary>
	private const int LOG_SAVE_MAX = 100;
	/// <summary>
	/// Used twice: PrintMessage saves after every tenth stored entry, and an empty pool grows by
	/// this many text boxes at once.
	/// </summary>
	private const int LOG_SAVE_EVERY = 10;
    
	public enum Mode {TempLog, FullLog}
	/// <summary>
	/// Starts as TempLog, the first enum value, until ChangeMode is called.
	/// </summary>
	private Mode currentMode;
	/// <summary>
	/// True while the console is hidden; ChangeMode then forces TempLog and rebuilds no old logs.
	/// </summary>
	private bool hided;
	/// <summary>
	/// Mode recorded by SetVisible(false) and restored by SetVisible(true).
	/// </summary>
	private Mode lastMode;
	
    #region Режимы отображения
	/*Два режима отображения:
	* 	1. Временные сообщения
	* 	2. Все сообщения
    */
	private const float FPS_UPDATE_EVERY = 0.5f; //обновление фпс раз в пол секунды
	#endregion
	
    #region кнопкы / переменные / reflection
	[Header("Основные")]
	[SerializeField]
	private bool showOpenButton = true; //Это чтобы можно было спрятать кнопку в инспекторе, иначе консоль будет пустой и без возможности ее открыть
	
	/// <summary>
	/// Compared against scaled Time.time, so temporary logs do not expire while timeScale is 0.
	/// </summary>
	[SerializeField, Range(0, 20)]
	private float logLifetime = 5f; //Время жизни временного сообщения(В 1 режиме)
	
	[Header("Настройка логов")]
	
	[SerializeField]
	private bool writeOnlyError = false; //Только ошибки
	
	[SerializeField]
	private bool writeErrorsWhileHidden = false; //Писать ошибки когда консоль спрятана. Кнопка не обновляется.
	
	[SerializeField]
	private bool saveLogs = false; //Сохранять логи
	
	/// <summary>
	/// Case-sensitive substring test applied only to messages arriving from Unity's log callback;
	/// direct PrintMessage calls bypass it.
	/// </summary>
	[SerializeField]
	private string filter = string.Empty; //Ключевое слово, которое нужно отфильтровать
	
	[Header("Слушатели на переменные")]
	
	[SerializeField, Range(0, 5)]
	private float updateVariableEvery = 0.2f; //обновление слушателей (Variables) раз в какое-то кол-во секунд
    #endregion
	#endregion
	
    #region Служебные переменные
	private static Console _instance;
	/// <summary>
	/// Finds the console lazily and caches it; a destroyed instance compares equal to null in
	/// Unity, so the search runs again.
	/// </summary>
	public static Console Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<Console>();
			
			return _instance;
		}
	}
	
	private GameObject infoScrollView;
	private GameObject infoViewport;
	private GameObject infoContent;
	
	/// <summary>
	/// Grows for the lifetime of the component, including entries restored from PlayerPrefs;
	/// nothing in this class removes entries from it.
	/// </summary>
	private List<ConsoleText> textList; //Все логи и сообщения
	/// <summary>
	/// Indices into textList of logs that currently own a text box, oldest first;
	/// UpdateLogPositions stacks them in this order.
	/// </summary>
	private List<int> visibleLogs; //В поле зрения логи
	/// <summary>
	/// Last normalized vertical value reported by the log ScrollRect, where 0 is the bottom.
	/// </summary>
	private float verticalLogPosition; //слайдер нижний
	
    #region Текстбоксы для вывода сообщений + их пуллинг
	private GameObject logScrollView;
	private GameObject logViewport;
	private GameObject logContent;
	
	/// <summary>
	/// Recycles log Text objects so showing and hiding logs reuses GameObjects; idle boxes live
	/// under a child named pool inside logContent.
	/// </summary>
	private TextBoxPool textPool;
	
    #region Pooling
	/* Для оптимизации логов мы создаем пул текстбоксов. Чтобы выводить один лог - мы берем текстбокс из пула.
	* Если пул пуст - создаем новые.
	* После того, как какой-либо лог исчезает - объекты отправляются в пулл. 
    */
	private class TextBoxPool
	{
		private GameObject parent;
		private List<GameObject> pool;
		
		private int count;
		
		/// <summary>
		/// The pool parent sits under the given object at zero offset, so idle boxes stay inside
		/// the log content hierarchy while inactive.
		/// </summary>
		public TextBoxPool(GameObject p)
		{
			parent = new GameObject("pool");
			parent.transform.SetParent(p.transform);
			parent.transform.localPosition = Vector3.zero;
			
			pool = new List<GameObject>();
		}
		
		/// <summary>
		/// Deactivates the box and moves it under the pool parent; a null box, as held by logs that
		/// were never displayed, is ignored.
		/// </summary>
		public void AddObjectToPool(GameObject obj)
		{
			if (obj != null)
			{
				PutItemToPool(obj);
				obj.SetActive(false);
				obj.transform.SetParent(parent.transform);
			}
		}
		
		/// <summary>
		/// Takes the most recently returned box. When the pool is empty it first creates
		/// LOG_SAVE_EVERY new boxes, then recurses once to pop one, leaving 9 spare. The box comes
		/// back active.
		/// </summary>
		public GameObject GetObjectFromPool()
		{
			GameObject returned = null;
			if (pool.Count > 0)
			{
				returned = pool[pool.Count - 1];
				pool.RemoveAt(pool.Count - 1);
			}
			else //Если его нет в пуле - создать новый (но не совсем новый)
			{
				for (int i = 0, n = Console.LOG_SAVE_EVERY; i < n; i++)
				{
					returned = NewTextBox();
					PutItemToPool(returned);
				}
				returned = GetObjectFromPool();
			}
			
			returned.SetActive(true);
			return returned;
		}
		
		/// <summary>
		/// Resets the hierarchy name that CreateTextBox set to the log text.
		/// </summary>
		private void PutItemToPool(GameObject obj)
		{
			obj.name = "obj";
			pool.Add(obj);
		}
		
		/// <summary>
		/// Creates an inactive Text sized by best fit up to 16. Top-left pivot and anchors let
		/// UpdateLogPositions place it by a plain negative y offset from the content's top.
		/// </summary>
		public GameObject NewTextBox()
		{
			Font Arial = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
			
			GameObject go = new GameObject("obj");
			go.AddComponent<Text>();
			go.GetComponent<Text>().font = Arial;
			go.GetComponent<Text>().raycastTarget = false;
			go.GetComponent<Text>().resizeTextForBestFit = true;
			go.GetComponent<Text>().fontSize = 16;
			go.GetComponent<Text>().resizeTextMaxSize = 16;
			go.GetComponent<Text>().lineSpacing = 0.8f;
			
			if (!go.GetComponent<RectTransform>())
				go.AddComponent<RectTransform>();
		
			go.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
			go.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
			go.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
			
			go.AddComponent<Outline>(); //Будем делать обводки всем текстам, чтобы текст был четко виден на любом фоне
			
			go.GetComponent<Outline>().effectColor = Color.black;
			go.GetComponent<Outline>().effectDistance = new Vector2(1, -1);
			
			go.transform.SetParent(parent.transform);
			go.SetActive(false);
			return go;
		}
	}
    #endregion
    #endregion
	
	/// <summary>
	/// Value type, so code that changes a field must copy it out of textList, edit the copy and
	/// write it back, as DeleteVisibleLog and ChangeMode do.
	/// </summary>
	private struct ConsoleText
	{
		/// <summary>
		/// Time.time when printed; 0 marks an entry restored from PlayerPrefs, which TempLog mode
		/// never shows.
		/// </summary>
		public float bornTime; //Время жизни
		public string text; //На случай смены режима
		public LogType type; //цвет
		/// <summary>
		/// Null while the entry has no text box on screen.
		/// </summary>
		public GameObject go; //Текстбокс для вывода
		public int rows; //В сообщении "текст \n Текст" - 2 строки
	}
	
    #region инфоконсоль
	private List<Module> moduleList;
	private FPSModule fpsModule;
	private TimeScaleModule timeScaleModule;
	
	/// <summary>
	/// Base for the info panel cells: go is the cell's root object, parented into the grid by
	/// InitModules, and the helpers reach a listener's field through reflection.
	/// </summary>
	[System.Serializable]
	private class Module
	{
		public Info info;
		public GameObject go;
		
		protected string GetStringValueFromListener(VariableListener vl)
		{
			string line = string.Empty;
			// Looks the component up by type name and the field through Type.GetField, which finds
			// only public fields; a missing component or field makes this chain throw.
			object value = vl.gameObject.GetComponent(vl.className).GetType().GetField(vl.variableName).GetValue(vl.gameObject.GetComponent(vl.className));
			
			// Each cast unboxes, so an Int listener on a float field throws InvalidCastException.
			switch (vl.type)
			{
			    case VariableType.Int:
				{
					line = ((int) value).ToString();
				    break;
				}
			    case VariableType.Float:
				{
					// Width 6, two decimals: 3.14159 becomes "  3.14".
					line = string.Format("{0,6:F2}", (float) value);
				    break;
				}
			    case VariableType.String:
				{
					line = (string) value;
				    break;
				}
			    case VariableType.Bool:
				{
					if ((bool) value)
			            line = "true";
			        else
			            line = "false";
					
				    break;
				}
			}
			
			return line;
		}
		
		/// <summary>
		/// Same lookup as above, returning the raw value for the caller's cast.
		/// </summary>
		protected T GetValueFromListener<T>(VariableListener vl)
		{
			object value = vl.gameObject.GetComponent(vl.className).GetType().GetField(vl.variableName).GetValue(vl.gameObject.GetComponent(vl.className));
			
			return (T) value;
		}
		
		
		/// <summary>
		/// Writes through FieldInfo.SetValue; the value's type must match the field's type or the
		/// call throws.
		/// </summary>
		protected void SetValueFromListener<T>(VariableListener vl, T value)
		{
			vl.gameObject.GetComponent(vl.className).GetType().GetField(vl.variableName).SetValue(vl.gameObject.GetComponent(vl.className), value);
		}
		
		public virtual void UpdateValue() //Передавать ссылку на именно этот класс не будем, будем просто переобновлять информацию, по необходимости вызывая метод (UpdateValue) у каждого класса отдельно
		{
		}
	}
	
	/// <summary>
	/// Read-only cell showing name = value; InitModules uses it for String listeners.
	/// </summary>
	[System.Serializable]
	private class TextModule : Module
	{
		public Text txt; //Ссылка на компонент
		
		public TextModule(Info _info, Vector2 cellSize)
		{
			go = new GameObject("Module");
			info = _info;
			
			
			txt = go.AddComponent<Text>();
	    	txt.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
	    	txt.raycastTarget = false;
			txt.fontSize = 50;
		    txt.alignment = TextAnchor.MiddleCenter;
		    txt.resizeTextForBestFit = true;
		    
		    UpdateValue();
		}
		
		public override void UpdateValue()
		{
			VariableListener vl = (VariableListener) info;
			
			txt.text = vl.variableName + " = " + GetStringValueFromListener(vl);
		}
	}
	
	/// <summary>
	/// Cell with the value text over two half-width buttons: the right one increases, the left one
	/// decreases.
	/// </summary>
	[System.Serializable]
	private class EditableModule : Module
	{
		public Text txt;
		
		public EditableModule(Info _info, Vector2 cellSize)
		{
			go = new GameObject("Module");
			info = _info;
			
			txt = go.AddComponent<Text>();
	    	txt.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
	    	txt.raycastTarget = false;
			txt.fontSize = 50;
		    txt.alignment = TextAnchor.MiddleCenter;
		    txt.resizeTextForBestFit = true;
			
	    	GameObject increase = new GameObject("btnIncrease");
			increase.transform.SetParent(go.transform);
			increase.AddComponent<Image>();
			increase.GetComponent<Image>().color = new Color(0, 0.2f, 0, 0.3f);
			// Each button is 0.5 × cellSize.x wide and the full cell height, pinned to the right
			// edge here and to the left edge below.
			increase.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
			increase.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
			increase.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
			increase.GetComponent<RectTransform>().anchorMin = new Vector2(1, 1);
			increase.AddComponent<Button>();
			increase.GetComponent<Button>().onClick.AddListener(() => EditValue(true));
			
			GameObject decrease = new GameObject("btnDecrease");
			decrease.transform.SetParent(go.transform);
			decrease.AddComponent<Image>();
			decrease.GetComponent<Image>().color = new Color(0.2f, 0, 0, 0.3f);
			decrease.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
			decrease.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
			decrease.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
			decrease.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
			decrease.AddComponent<Button>();
			decrease.GetComponent<Button>().onClick.AddListener(() => EditValue(false));
			
			UpdateValue();
		}
		
		public override void UpdateValue()
		{
			VariableListener vl = (VariableListener) info;
			
			txt.text = vl.variableName + " = " + GetStringValueFromListener(vl);
		}
		
		/// <summary>
		/// Reads the field, applies the step, writes it back, then refreshes the text at once
		/// instead of waiting for the next listener refresh. A String listener only gets its text
		/// refreshed.
		/// </summary>
		public void EditValue(bool increase)
		{
			VariableListener vl = (VariableListener) info;
			
			switch(vl.type)
			{
				case VariableType.Int:
				{
					int value = GetValueFromListener<int>(vl);
					
					// The step is floored: editSensivity 2.7 adds or subtracts 2, and a value
					// between 0 and 1 floors to 0 so the field stays put.
					SetValueFromListener<int>(vl, value + Mathf.FloorToInt(vl.editSensivity) * (increase ? 1 : -1));
					break;
				}
				case VariableType.Float:
				{
					float value = GetValueFromListener<float>(vl);
					
					SetValueFromListener<float>(vl, value + vl.editSensivity * (increase ? 1 : -1));
					break;
				}
				case VariableType.Bool:
				{
					bool value = GetValueFromListener<bool>(vl);
					
					// Both buttons toggle a bool, whichever side is pressed.
					SetValueFromListener<bool>(vl, !value);
					break;
				}
			}
			
			UpdateValue();
		}
	}
	
	/// <summary>
	/// Cell showing buttonText under a tinted button that covers the whole cell and invokes the
	/// configured UnityEvent.
	/// </summary>
	[System.Serializable]
	private class ButtonModule : Module
	{
		public ButtonModule(Info _info, Vector2 cellSize)
		{
			go = new GameObject("Module");
			info = _info;
			
			Text txt = go.AddComponent<Text>();
	    	txt.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
	    	txt.raycastTarget = false;
			txt.fontSize = 50;
		    txt.alignment = TextAnchor.MiddleCenter;
		    txt.resizeTextForBestFit = true;
		    
		    txt.text = ((ButtonAction) info).buttonText;
		    
		    GameObject btn = new GameObject("btn");
			btn.transform.SetParent(go.transform);
			btn.AddComponent<Image>();
			btn.GetComponent<Image>().color = new Color(0, 0, 0.2f, 0.3f);
			btn.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x, cellSize.y);
			btn.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
			btn.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
			btn.GetComponent<RectTransform>().anchorMin = new Vector2(1, 1);
			btn.AddComponent<Button>();
			btn.GetComponent<Button>().onClick.AddListener(() => InvokeAction());
		}
		
		public void InvokeAction()
		{
			((ButtonAction) info).action.Invoke();
		}
	}
	
	/// <summary>
	/// Shows frame time and frame rate from a smoothed unscaled delta; the text changes at most
	/// once every FPS_UPDATE_EVERY seconds.
	/// </summary>
	[System.Serializable]
	private class FPSModule : Module
	{
		public Text txt;
		
		private float fpsDeltaTime;
		private float fpsUpdateTime;
		
		public FPSModule(Vector2 cellSize)
		{
			go = new GameObject("Module");
			
			txt = go.AddComponent<Text>();
	    	txt.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
	    	txt.raycastTarget = false;
			txt.fontSize = 50;
		    txt.alignment = TextAnchor.MiddleCenter;
		    txt.resizeTextForBestFit = true;
		    
		    UpdateValue();
		}
		
		public override void UpdateValue()
		{
			// Moves the average 10% toward the latest delta: an average of 0.016 s and a 0.026 s
			// frame give 0.017 s.
			fpsDeltaTime += (Time.unscaledDeltaTime - fpsDeltaTime) * 0.1f; //сглаживание без выделения памяти
			
			// Unscaled time, so the text still refreshes at timeScale 0. The next refresh time
			// starts at 0, so the first call refreshes at once.
			if (fpsUpdateTime <= Time.unscaledTime)
			{
				fpsUpdateTime = Time.unscaledTime + FPS_UPDATE_EVERY;
				float ms = fpsDeltaTime * 1000;
				float fps = 1 / fpsDeltaTime;
				
				// With 0.017 s this prints "17.0 ms (59 fps)"; the format drops the fps decimals.
				txt.text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);
			}
		}
	}
	
	/// <summary>
	/// Shows Time.timeScale with buttons that change it in steps of 0.5; it is built without info,
	/// so InitModules assigns one afterwards.
	/// </summary>
	[System.Serializable]
	private class TimeScaleModule : Module
	{
		public Text txt;
		
		public TimeScaleModule(Vector2 cellSize)
		{
			go = new GameObject("Module");
			
			txt = go.AddComponent<Text>();
	    	txt.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
	    	txt.raycastTarget = false;
			txt.fontSize = 50;
		    txt.alignment = TextAnchor.MiddleCenter;
		    txt.resizeTextForBestFit = true;
			
	    	GameObject increase = new GameObject("btnIncrease");
			increase.transform.SetParent(go.transform);
			increase.AddComponent<Image>();
			increase.GetComponent<Image>().color = new Color(0, 0.2f, 0, 0.3f);
			increase.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
			increase.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
			increase.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
			increase.GetComponent<RectTransform>().anchorMin = new Vector2(1, 1);
			increase.AddComponent<Button>();
			increase.GetComponent<Button>().onClick.AddListener(() => EditValue(true));
			
			GameObject decrease = new GameObject("btnDecrease");
			decrease.transform.SetParent(go.transform);
			decrease.AddComponent<Image>();
			decrease.GetComponent<Image>().color = new Color(0.2f, 0, 0, 0.3f);
			decrease.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
			decrease.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
			decrease.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
			decrease.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
			decrease.AddComponent<Button>();
			decrease.GetComponent<Button>().onClick.AddListener(() => EditValue(false));
			
			UpdateValue();
		}

		public override void UpdateValue()
		{
				txt.text = string.Format("Timescale = {0:0.00}", Time.timeScale);
		}
		
		public void EditValue(bool increase)
		{
			// Steps by 0.5 and clamps to 0..100: 1.0 goes to 1.5 or 0.5, and 0.5 decreased gives
			// 0, which stays 0 on further decreases.
			float newValue = Time.timeScale + 0.5f * (increase ? 1 : -1);
			Time.timeScale = Mathf.Clamp(newValue, 0, 100f);
			
			UpdateValue();
		}
	}
    #endregion

    #region Параметры отображения и изменения таймера в режиме перетаскивания кнопки
	private GameObject openButton;
	/// <summary>
	/// Seconds left in the double-tap window; -1 means no window is open.
	/// </summary>
	private float dragTimer = -1;
	#endregion
	#endregion
	
	
	#region методы
	#region Основные методы unity
	/// <summary>
	/// Order matters: InitLogHolder creates logContent and textPool, LoadLogs creates textList and
	/// visibleLogs, and the log callback is hooked last so no message reaches PrintMessage before
	/// those exist. Errors logged while building modules therefore go only to Unity's own log.
	/// </summary>
	void Awake()
    {
    	InitOpenButton();
    	InitLogHolder();
    	LoadLogs();
    	InitInfoHolder();
    	Application.logMessageReceived += HandleUnityLog;
    }
    
    
    void Update()
    {
    	UpdateOpenButtonStuff();
    	UpdateVariableListeners();
    	UpdateLogs();
    	UpdateInfo();
    }
    
    /// <summary>
    /// Unhooks the static log callback so it no longer calls into a destroyed console.
    /// </summary>
    void OnDestroy()
    {
    	Application.logMessageReceived -= HandleUnityLog;
    }
    #endregion
    
    #region Обновление тиков
    private bool firstTap;
    /// <summary>
    /// A first tap opens a 0.2 s window, and a second tap inside it calls SetVisible(hided), which
    /// shows a hidden console and hides a shown one. Taps at 0 s and 0.15 s toggle; taps at 0 s and
    /// 0.3 s just open a new window.
    /// </summary>
    private void OnOpenButtonDown(PointerEventData data)
    {
    	if (!firstTap && dragTimer < 0){
    		firstTap = true;
    		dragTimer = 0.2f;
    	}
    	else if (!firstTap){
    		firstTap = true;
    		dragTimer = 0.2f;
    	}
    	else if (firstTap){
    		firstTap = false;
    		dragTimer = -1;
    		SetVisible(hided);
    	}
    }
    
    /// <summary>
    /// Counts the window down in unscaled time, so double taps still work at timeScale 0, and
    /// closes it when it runs out.
    /// </summary>
    private void UpdateOpenButtonStuff()
    {
    	if (dragTimer > 0){
    		dragTimer -= Time.unscaledDeltaTime;
    		if (dragTimer < 0){
				firstTap = false;
    			dragTimer = -1;
    		}
    	}
    }
    
    /// <summary>
    /// First refresh comes 0.1 s after start, later ones every updateVariableEvery seconds of
    /// unscaled time.
    /// </summary>
    private float variableTimer = 0.1f;
    private void UpdateVariableListeners()
    {
    	if (variableTimer > 0)
    	{
    		variableTimer -= Time.unscaledDeltaTime;
    		if (variableTimer <= 0)
    		{
				variableTimer = updateVariableEvery;
				
				// Refreshes every module in the grid, including buttons, whose UpdateValue does
				// nothing.
				for (int i = 0; i < moduleList.Count; i ++)
				{
					moduleList[i].UpdateValue();
				}
    		}
    	}
    }
    
    /// <summary>
    /// Removes at most one expired log per frame, always the oldest visible one, since visibleLogs
    /// is ordered oldest first. Only TempLog mode expires logs.
    /// </summary>
    private void UpdateLogs()
    {
    	if (currentMode == Mode.TempLog){ //Если мы в временном режиме, сделать убрать сообщение, через "х" секунд
    		if (visibleLogs.Count > 0){
				if (textList.Count > visibleLogs[0]){
					// Example: with logLifetime 5, a log born at 10.0 s disappears on the first
					// frame after 15.0 s.
					if (Time.time - textList[visibleLogs[0]].bornTime > logLifetime){
				DeleteVisibleLog(0);
			UpdateLogPositions();
					}
				}
    		}
    	}
    }
    
    /// <summary>
    /// The FPS and timescale cells refresh every frame; the null checks cover configs without them.
    /// </summary>
    private void UpdateInfo()
    {
    	if (fpsModule != null)
    	{
    		fpsModule.UpdateValue();
    	}
    	
    	if (timeScaleModule != null)
    	{
    		timeScaleModule.UpdateValue();
    	}
    }
    #endregion
        
    #region Инициализация UI над консолью на верхних слоях
	/// <summary>
	/// Builds the toggle button: 10% of screen width and height, pivot and anchors top-right, with
	/// a PointerDown trigger so a tap registers on press rather than on release.
	/// </summary>
	private void InitOpenButton()
	{
		openButton = new GameObject("OpenButton");
		openButton.AddComponent<RectTransform>();
		openButton.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.1f, Screen.height * 0.1f);
		openButton.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
		openButton.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
		openButton.GetComponent<RectTransform>().anchorMin = new Vector2(1, 1);
		
		openButton.AddComponent<Image>();
		openButton.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		
		openButton.AddComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener((data) => OnOpenButtonDown((PointerEventData)data));
		openButton.GetComponent<EventTrigger>().triggers.Add(entry);
		
		openButton.transform.SetParent(transform); //прикрепить к консоли
		// Uses screen-pixel values: with the top-right pivot, the button's corner sits on the
		// right edge, 10% of the height below the top.
		openButton.transform.position = new Vector3(Screen.width, Screen.height * 0.9f, 0);
	}
    #endregion
    
    #region Обновление позиций лога
    /* Сумма высот всех логовых сообщений = размерам лог панели
	* Поэтому, чтобы не делать лишних вычислений - мы будем апдейтать логи только в том случае, когда мы:
	* - Добавили
	* - Удалили
	* - Сменили режим
    */
    private void UpdateLogPositions()
    {
    	// Rows stacked so far; each log is placed at -18 × the rows above it. Logs with 1, 3 and 2
    	// rows land at 0, -18 and -72, and the content becomes 6 × 18 = 108 pixels tall.
    	int currentLogPosition = 0;
    	
    	for (int i = 0; i < visibleLogs.Count; i++)
    	{
    		
    		// Logs without a box still take up their rows in the stack.
    		if (textList[visibleLogs[i]].go != null){
				ConsoleText returnedLog = textList[visibleLogs[i]];
				returnedLog.go.transform.localPosition = new Vector3(0, -LOG_HEIGHT * currentLogPosition, 0);
			}
			
    		currentLogPosition += textList[visibleLogs[i]].rows;
    	}
    	
    	if (currentMode == Mode.FullLog){
    		Vector3 fixedSize = logContent.GetComponent<RectTransform>().sizeDelta;
    		fixedSize.y = currentLogPosition * LOG_HEIGHT;
			logContent.GetComponent<RectTransform>().sizeDelta = fixedSize;
			
			// FullLog keeps the visible panel at half the screen and lets the content scroll
			// inside it.
			fixedSize.y = Screen.height/2;
			logScrollView.GetComponent<RectTransform>().sizeDelta = fixedSize;
			logViewport.GetComponent<RectTransform>().sizeDelta = fixedSize;
		} else if (currentMode == Mode.TempLog)
		{
			Vector3 fixedSize = logContent.GetComponent<RectTransform>().sizeDelta;
			fixedSize.y = currentLogPosition * LOG_HEIGHT;
			logContent.GetComponent<RectTransform>().sizeDelta = fixedSize;
			
			// TempLog shrinks the panel to fit its logs, so an empty list leaves a zero-height
			// panel.
			logScrollView.GetComponent<RectTransform>().sizeDelta = fixedSize;
			logViewport.GetComponent<RectTransform>().sizeDelta = fixedSize;
		}
		
		// Within 5% of the bottom counts as following the newest log, so the view is pinned to the
		// bottom again; scrolled higher, the reader's position is kept.
		if (verticalLogPosition <= 0.05f){ //0.05 ~ 5%
		logScrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
		verticalLogPosition = 0;
		}
    }
    #endregion
    
    #region Инициализация объектов UI для журнала
    /* Нужно инициализировать уюшку из:
     * logScrollView (окошко которое можно листать)
     * logViewport (маска)
     * logContent (контейнер)
     * + также я создал пуллинг для текстбоксов, потому что так оптимальнее, см выше в Служебных переменных
    */
    private void InitLogHolder()
    {
    	// Builds ScrollRect, masked viewport and content as a chain of children, all pivoted and
    	// anchored top-left, 90% of the screen wide and half its height.
    	logScrollView = new GameObject("Scroll Log View"); //UI
    	logScrollView.AddComponent<RectTransform>();
    	logScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.9f, Screen.height/2);
    	logScrollView.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
    	logScrollView.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
    	logScrollView.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
    	
    	logScrollView.AddComponent<ScrollRect>();
    	logScrollView.GetComponent<ScrollRect>().horizontal = false;
    	logScrollView.GetComponent<ScrollRect>().onValueChanged.AddListener(OnSliderMoveTo);
    	
    	logScrollView.AddComponent<Image>();
    	logScrollView.GetComponent<Image>().raycastTarget = false;
    	logScrollView.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
    	
    	logScrollView.transform.SetParent(transform);
    	// Puts the panel's top-left corner at the top-left of the screen in screen-pixel values.
    	logScrollView.transform.position = new Vector3(0, Screen.height, 0);
    	
    	logViewport = new GameObject("Viewport");//UI
    	logViewport.AddComponent<RectTransform>();
    	logViewport.GetComponent<RectTransform>().sizeDelta = new Vector2(logScrollView.GetComponent<RectTransform>().sizeDelta.x, logScrollView.GetComponent<RectTransform>().sizeDelta.y);
    	logViewport.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
    	logViewport.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
    	logViewport.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
    	
    	// The near-invisible Image gives the Mask its shape and later serves as the raycast target
    	// that makes the panel draggable in FullLog.
    	logViewport.AddComponent<Mask>();
    	
    	logViewport.AddComponent<Image>();
    	logViewport.GetComponent<Image>().color = new Color(1, 1, 1, 0.01f);
    	
    	logViewport.transform.SetParent(logScrollView.transform);
    	logViewport.transform.localPosition = new Vector3(0, 0, 0);
    	
    	logContent = new GameObject("Content");//UI
    	logContent.AddComponent<RectTransform>();
    	// Content starts with zero height; UpdateLogPositions sets it to the summed row heights.
    	logContent.GetComponent<RectTransform>().sizeDelta = new Vector2(logViewport.GetComponent<RectTransform>().sizeDelta.x, 0);
    	logContent.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
    	logContent.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
    	logContent.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
    	
    	logContent.transform.SetParent(logViewport.transform);
    	logContent.transform.localPosition = new Vector3(0, 0, 0);
    	
    	logScrollView.GetComponent<ScrollRect>().viewport = logViewport.GetComponent<RectTransform>();
    	logScrollView.GetComponent<ScrollRect>().content = logContent.GetComponent<RectTransform>();
    	
    	// Idle pool boxes live under the content object.
    	textPool = new TextBoxPool(logContent);
    }
    
    /// <summary>
    /// Keeps only the vertical value; UpdateLogPositions uses it to decide whether to stick to the
    /// bottom.
    /// </summary>
    private void OnSliderMoveTo(Vector2 t)
    {
    	verticalLogPosition = t.y;
    }
    
    /// <summary>
    /// Creates both lists, so it must run before any message is printed. A count of -1 means
    /// nothing was saved. Entries load even with saveLogs off, get bornTime 0 and no box, and so
    /// appear only in FullLog.
    /// </summary>
    private void LoadLogs()
    {
    	textList = new List<ConsoleText>(); //Все логи
    	visibleLogs = new List<int>(); //В окне на текущий момент
    	
    	int count = PlayerPrefs.GetInt("Console_logCount", -1);
    	
    	if (count < 0){
    		return;
    	}
    	
    	for (int i = 0; i < count; i++)
    	{
    		textList.Add(CreateConsoleText(PlayerPrefs.GetString("Console_log" + i), (LogType) PlayerPrefs.GetInt("Console_type" + i), PlayerPrefs.GetInt("Console_rows" + i), null, 0));
    	}
    }
    
    #endregion
    
    #region Инициализация инфопанели и модулей
    /* Инфопанель справа:
     * infoScrollView (окошко которое можно листать)
     * infoViewport (маска)
     * infoContent (контейнер с сеткой модулей)
    */
    private void InitInfoHolder()
    {
    	// Right-hand panel built like the log panel: 10% of the screen wide, half its height,
    	// placed so its right edge meets the screen edge.
    	infoScrollView = new GameObject("Scroll Info View"); //UI
    	infoScrollView.AddComponent<RectTransform>();
    	infoScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.1f, Screen.height/2);
    	infoScrollView.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
    	infoScrollView.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
    	infoScrollView.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
    	
    	infoScrollView.AddComponent<ScrollRect>();
    	infoScrollView.GetComponent<ScrollRect>().horizontal = false;
    	
    	infoScrollView.AddComponent<Image>();
    	infoScrollView.GetComponent<Image>().raycastTarget = false;
    	infoScrollView.GetComponent<Image>().color = new Color(0, 0, 0, 0.2f);
    	
    	infoScrollView.transform.SetParent(transform);
    	infoScrollView.transform.position = new Vector3(Screen.width - infoScrollView.GetComponent<RectTransform>().sizeDelta.x, Screen.height, 0);
    	
    	infoViewport = new GameObject("Viewport");//UI
    	infoViewport.AddComponent<RectTransform>();
    	infoViewport.GetComponent<RectTransform>().sizeDelta = new Vector2(infoScrollView.GetComponent<RectTransform>().sizeDelta.x, infoScrollView.GetComponent<RectTransform>().sizeDelta.y);
    	infoViewport.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
    	infoViewport.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
    	infoViewport.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
    	
    	infoViewport.AddComponent<Mask>();
    	
    	infoViewport.AddComponent<Image>();
    	infoViewport.GetComponent<Image>().color = new Color(1, 1, 1, 0.01f);
    	
    	infoViewport.transform.SetParent(infoScrollView.transform);
    	infoViewport.transform.localPosition = new Vector3(0, 0, 0);
    	
    	infoContent = new GameObject("Content");//UI
    	infoContent.AddComponent<RectTransform>();
    	infoContent.GetComponent<RectTransform>().sizeDelta = new Vector2(infoViewport.GetComponent<RectTransform>().sizeDelta.x, 0);
    	infoContent.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
    	infoContent.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
    	infoContent.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
    	
    	infoContent.transform.SetParent(infoViewport.transform);
    	infoContent.transform.localPosition = new Vector3(0, 0, 0);
    	
    	// Each cell spans the panel width and 10% of the screen height, so the grid holds one
    	// module per row; at 1080 pixels high a cell is 108 tall.
    	Vector2 cellSize = new Vector2(infoViewport.GetComponent<RectTransform>().sizeDelta.x, Screen.height * 0.1f);
    	infoContent.AddComponent<GridLayoutGroup>();
    	infoContent.GetComponent<GridLayoutGroup>().cellSize = cellSize;
    	
    	infoScrollView.GetComponent<ScrollRect>().viewport = infoViewport.GetComponent<RectTransform>();
    	infoScrollView.GetComponent<ScrollRect>().content = infoContent.GetComponent<RectTransform>();
    	
    	InitModules(cellSize);
    }
    
    /// <summary>
    /// Fills the grid in a fixed order: Hide console, Change mode, system modules, variable
    /// listeners, then inspector buttons. The grid lays them out in that sibling order.
    /// </summary>
    private void InitModules(Vector2 cellSize)
    {
    	moduleList = new List<Module>();
    	Module module;
    	
    	ButtonAction hideAction = new ButtonAction();
    	hideAction.buttonText = "Hide console";
    	hideAction.action = new UnityEvent();
    	hideAction.action.AddListener(() => SetVisible(false));
    	
    	module = new ButtonModule(hideAction, cellSize);
    	module.UpdateValue();
    	module.go.transform.SetParent(infoContent.transform);
    	moduleList.Add(module);
    	
    	ButtonAction modeAction = new ButtonAction();
    	modeAction.buttonText = "Change mode";
    	modeAction.action = new UnityEvent();
    	// Toggles between the two modes: TempLog (0) gives min(1,1) = FullLog, while FullLog gives
    	// min(2,1) = FullLog again, which equals the current mode and flips to TempLog.
    	modeAction.action.AddListener(() =>
    	{
    		Mode next = (Mode) Mathf.Min((int) currentMode + 1, 1);
    		if (currentMode == next)
    			next = Mode.TempLog;
    		
    		ChangeMode(next);
    	});
    	
    	module = new ButtonModule(modeAction, cellSize);
    	module.UpdateValue();
    	module.go.transform.SetParent(infoContent.transform);
    	moduleList.Add(module);
    	
    	for (int i = 0; i < vSystems.Length; i++) //Системные модули (FPS, TimeScale), каждый только один раз
    	{
    		if (vSystems[i].type == SystemVariableType.TimeScale)
    		{
    			if (timeScaleModule != null)
    			{
    				Debug.LogError("TimeScaleModule already exist");
    				continue;
    			}
    			timeScaleModule = new TimeScaleModule(cellSize);
    			module = timeScaleModule;
    		}
    		else
    		{
    			if (fpsModule != null)
    			{
    				Debug.LogError("FPSModule already exist");
    				continue;
    			}
    			fpsModule = new FPSModule(cellSize);
    			module = fpsModule;
    		}
    		
    		// System modules are built without info, so it is assigned here.
    		module.info = vSystems[i];
    		module.UpdateValue();
    		module.go.transform.SetParent(infoContent.transform);
    		moduleList.Add(module);
    	}
    	
    	for (int i = 0; i < vListeners.Length; i++) //Строки только отображаются, остальное можно менять
    	{
    		if (vListeners[i].type == VariableType.String)
    			module = new TextModule(vListeners[i], cellSize);
    		else
    			module = new EditableModule(vListeners[i], cellSize);
    		
    		module.UpdateValue();
    		module.go.transform.SetParent(infoContent.transform);
    		moduleList.Add(module);
    	}
    	
    	for (int i = 0; i < vButtons.Length; i++)
    	{
    		module = new ButtonModule(vButtons[i], cellSize);
    		module.UpdateValue();
    		module.go.transform.SetParent(infoContent.transform);
    		moduleList.Add(module);
    	}
    	
    	// Content height is one cell per module: 6 modules at 108 pixels give 648, taller than a
    	// 540-pixel panel, so the grid scrolls.
    	infoContent.GetComponent<RectTransform>().sizeDelta = new Vector2(infoViewport.GetComponent<RectTransform>().sizeDelta.x, cellSize.y * moduleList.Count);
    }
    #endregion
    
    #region Логи и сообщения
    private bool Filtering(string logString) //При возвращении true - не выводит сообщение
    {
		if (filter != string.Empty) //пуст ли фильтр
		{ 
			if (!logString.Contains(filter)) //содержит ли он подстроку "строка"
			{
				return true;
			}
		}
		return false;
	}
    
    /// <summary>
    /// Appends a short source tag and the game time to each Unity message before printing it; the
    /// stack trace itself is not stored.
    /// </summary>
    private void HandleUnityLog(string logString, string stackTrace, LogType type) //Перехватчик сообщений из юньки, логи, предупреждения, ошибки idk etc
    {
    	if (Filtering(logString)){
    		return;
    	}
    	
    	string debug = string.Empty;

		bool debugLog = false; //если хочешь добавлять файл из которого пришла из ошибки - включи.
        
        // The loop reads at most stackTrace lines 0 and 1; an empty or one-line trace gives one.
        if (Debug.isDebugBuild || debugLog){
			debug +=  " // ";
			string[] toDebug = stackTrace.Split('\n');
			
			for (int i = 0; i < Mathf.Min(2, toDebug.Length); i++){
				string debugLine = toDebug[i]; 
				// For a line like "Foo:Bar () (at Assets/Scripts/Foo.cs:12)" the split gives
				// "Foo:Bar (", " (at Assets", "Scripts", "Foo.cs:12" and "", so the second-to-last
				// part "Foo.cs:12" is appended. Lines with three or fewer parts add nothing.
				string[] debugTag = debugLine.Split('/', ')');
				if (debugTag.Length > 3){
					debug += debugTag[debugTag.Length - 2] + ", ";
				}
			}
    	}
    	
    	// Truncates to tenths: Time.time 12.37 gives "// time: 12.3s.".
    	debug += "// time: " + (Mathf.Floor(Time.time * 10) / 10).ToString() + "s.";
    	
    	PrintMessage(logString + debug, type);
    }
    #endregion
    
    #region Управление журналом\консолью и режимами
    /// <summary>
    /// Removes the saved keys for count entries, 0 when none are saved; textList in memory is
    /// untouched, so a later SaveLogs writes its entries again.
    /// </summary>
    public void DeleteLogs()
    {
    	int count = PlayerPrefs.GetInt("Console_logCount");
    	
    	PlayerPrefs.DeleteKey("Console_logCount");
    	for (int i = 0; i < count; i++){
    		PlayerPrefs.DeleteKey("Console_log" + i);
    		PlayerPrefs.DeleteKey("Console_type" + i);
    		PlayerPrefs.DeleteKey("Console_rows" + i);
    	}
    }
    
    public void SaveLogs()
    {
    	if (saveLogs){
	    	PlayerPrefs.SetInt("Console_logCount", Mathf.Min(LOG_SAVE_MAX + 1, textList.Count));
	    	
	    	// Saves at most LOG_SAVE_MAX + 1 entries (indices 0..100), always the newest ones.
	    	int skipped = textList.Count - Mathf.Min(LOG_SAVE_MAX + 1, textList.Count);
	    	// With 150 entries: count 101 and skipped 49, so slots 100 down to 0 take
	    	// textList[149] down to textList[49]. With 5 entries, slots 4..0 take entries 4..0. An
	    	// empty list writes only a count of 0.
	    	for (int i = Mathf.Min(LOG_SAVE_MAX, textList.Count - 1); i >= 0; i--)
	    	{
	    		PlayerPrefs.SetString("Console_log" + i, textList[skipped + i].text);
	    		PlayerPrefs.SetInt("Console_type" + i, (int) textList[skipped + i].type);
	    		PlayerPrefs.SetInt("Console_rows" + i, textList[skipped + i].rows);
	    	}
    	}
    }
    
    /// <summary>
    /// Takes a pooled box sized to the content width and 18 pixels per row, coloured by log type at
    /// 70% alpha: red for Error and Exception, yellow for Warning and Assert, white otherwise.
    /// </summary>
    private GameObject CreateTextBox(int rows, string text, LogType type) //Создать новый объект, с нужным текстом и цветом
    {
    	GameObject instance = textPool.GetObjectFromPool();
    	
    	instance.GetComponent<Text>().text = text;
    	
    	//нужно для попиксельного вычисления высоты одного лога
    	Vector2 size = logContent.GetComponent<RectTransform>().sizeDelta;
    	instance.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, LOG_HEIGHT * rows);
    	
    	// вносим цвет в зависимости от типа
    	Color color = Color.white;
    	if (type == LogType.Error || type == LogType.Exception){
    		color = Color.red;
    	} else if (type == LogType.Warning || type == LogType.Assert){
    		color = Color.yellow;
    	} else if (type == LogType.Log){
    		color = Color.white;
    	}
    	color.a = 0.7f;
    	
    	instance.GetComponent<Text>().color = color;
    	// The name is reset to obj when the box goes back to the pool.
    	instance.name = type.ToString()+"Log: " + text; //наименование в иерархии
    	
    	return instance;
    }
    
    /// <summary>
    /// Go may be null and bornTime 0 for entries without a box, as LoadLogs passes.
    /// </summary>
    private ConsoleText CreateConsoleText(string text, LogType type, int rows, GameObject go, float bornTime)
    {
    	ConsoleText instance = new ConsoleText();
    	
    	instance.bornTime = bornTime;
    	instance.text = text;
    	instance.type = type;
    	instance.rows = rows;
    	instance.go = go;
    	
    	return instance;
    }
    
    /// <summary>
    /// Num is a position in visibleLogs, not a textList index; the entry itself stays in textList
    /// and only loses its box.
    /// </summary>
    private void DeleteVisibleLog(int num)
    {
    	ConsoleText log = textList[visibleLogs[num]];
    	textPool.AddObjectToPool(log.go);
    	log.go = null;
    	// Without this write-back textList would still hold the pooled box.
    	textList[visibleLogs[num]] = log;
    	
    	visibleLogs.RemoveAt(num);
    }
    
    public void ChangeMode(Mode mode)
    {
		// Hidden forces TempLog here, for the switch below and for currentMode.
		currentMode = mode;
		
		if (hided){
			mode = Mode.TempLog;
		}
		
		// Every mode switch also saves, when saveLogs is on.
		SaveLogs();
    	
    	int deleted = 0;
    	// All visible boxes go back to the pool before the new set is built.
    	while (0 < visibleLogs.Count) //Очищаю все что видно
    	{
    		DeleteVisibleLog(0);
    		deleted++;
    	}
    	
    	switch (mode)
		{
			case Mode.TempLog: //если мы переходим в режим временных логов, те которые живут Х сек
			{
		    	visibleLogs = new List<int>();
		    	
		    	if (!hided){
			    	// Walks newest to oldest and stops at the first live entry that has expired,
			    	// so only the recent run of unexpired logs comes back. Restored entries with
			    	// bornTime 0 are skipped without stopping the walk. While hidden, nothing is
			    	// rebuilt.
			    	for (int i = textList.Count - 1; i >= 0; i--) //показ временных сообщений)
			    	{
			    		if (textList[i].bornTime != 0)
			    		{
							if (textList[i].bornTime + logLifetime < Time.time){
								break;
							}
							visibleLogs.Add(i);
			    		}
			    	}
		    	}
		    	
		    	visibleLogs.Reverse(); //Реверс - чтобы логи шли по порядку, последняя запись внизу
		    	
		    	for (int i = 0; i < visibleLogs.Count; i++)
		    	{
		    		ConsoleText instance = textList[visibleLogs[i]];
		    		instance.go = CreateTextBox(textList[visibleLogs[i]].rows, textList[visibleLogs[i]].text, textList[visibleLogs[i]].type);
		    		instance.go.transform.SetParent(logContent.transform);
		    		
		    		textList[visibleLogs[i]] = instance;
		    	}
		    	
		    	// The panel catches no pointer events while showing temporary logs.
		    	logViewport.GetComponent<Image>().raycastTarget = false;
		    	
			    break;
			}
			
			case Mode.FullLog: //если мы переходим в полный журнал сообщений
		    {
		    	visibleLogs = new List<int>();
		    	
				// Every entry gets a box, including restored ones, so a long history means as many
				// active Text objects.
				for (int i = 0; i < textList.Count; i++)
				{
					ConsoleText instance = textList[i];
					instance.go = CreateTextBox(textList[i].rows, textList[i].text, textList[i].type);
					instance.go.transform.SetParent(logContent.transform);
					textList[i] = instance;
					
					visibleLogs.Add(i);
				}
				
				// Lets the viewport receive drags so the ScrollRect can scroll the full history.
				logViewport.GetComponent<Image>().raycastTarget = true;
				
				break;
			}
		}
		
		// Stored after the rebuild so UpdateLogPositions sizes the panel for the mode actually
		// shown.
		currentMode = mode;
		
		UpdateLogPositions();
    }
    
    /// <summary>
    /// Shows or hides the info panel and flips the open button the other way; the log panel stays,
    /// switching to TempLog while hidden and back to the previous mode when shown.
    /// </summary>
    public void SetVisible(bool show)
    {
    	infoScrollView.SetActive(show);
    	hided = !show;
    	openButton.SetActive(hided);
    	
    	if (hided)
    	{
    		// Recorded before the forced switch so that showing again restores it.
    		lastMode = currentMode;
    		ChangeMode(Mode.TempLog);
    	}
    	else
    	{
    		ChangeMode(lastMode);
    	}
    	
    	UpdateLogPositions();
    }
    #endregion
    
    #region Вывод сообщений
   	public void PrintMessage(string text) //Обычные сообщения
   	{
   		PrintMessage(text, LogType.Log);
   	}

    /// <summary>
    /// Stores every message that passes writeOnlyError, which drops warnings and asserts too. A box
    /// is given only when the console is shown, or, while hidden with writeErrorsWhileHidden on, to
    /// an Error or Exception.
    /// </summary>
    public void PrintMessage(string text, LogType type) //Если это ошибка - цвет красный и тд
    {
    	if (writeOnlyError && type != LogType.Exception && type != LogType.Error){
    		return;
    	}
	    // Row count is the number of newline-separated parts: "a\nb" has 2 rows.
	    int rows = text.Split('\n').Length;
    	
		GameObject txt = null;
    	
    	// && binds tighter than ||, so hidden non-error messages are stored without a box.
    	if (!hided || writeErrorsWhileHidden && (type == LogType.Exception || type == LogType.Error)){
			txt = CreateTextBox(rows, text, type);
			txt.transform.SetParent(logContent.transform);
    		
	    	// textList.Count before the Add below is the new entry's index.
	    	visibleLogs.Add(textList.Count);
    	}
	    	
	    textList.Add(CreateConsoleText(text, type, rows, txt, Time.time));
	    
    	// Saves at counts 10, 20, 30 and so on, and the count includes restored entries.
    	if (textList.Count % LOG_SAVE_EVERY == 0){
			SaveLogs();
    	}
			
		UpdateLogPositions();
    }
    #endregion
	#endregion
}
#endregion
