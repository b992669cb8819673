using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup that RoomUIManager.showPopup instantiates: a question (OK buys, Cancel closes) or a
/// result (OK closes). Closing destroys the popup canvas.
/// </summary>
public class PopupPanel : MonoBehaviour {

	public static bool isPopupPanelActive;

	public GameObject okCancelGroup;
	public GameObject okGroup;
	public Text labelText;

	void Awake(){
		isPopupPanelActive = true;
		okCancelGroup = transform.Find("OkCancelGroup").gameObject;
		okGroup = transform.Find("OkGroup").gameObject;
		labelText = transform.Find("Label").GetComponent<Text>();
		// Closed before BuyRoom runs, so the result popup that BuyRoom opens stays marked open.
		okCancelGroup.transform.Find("Button - OK").GetComponent<Button>().onClick.AddListener(() => {Close(); RoomUIManager.instance.BuyRoom();});
		okCancelGroup.transform.Find("Button - Cancel").GetComponent<Button>().onClick.AddListener(() => {Close();});
		okGroup.transform.Find("Button - OK").GetComponent<Button>().onClick.AddListener(() => {Close();});
	}

	void Close(){
		isPopupPanelActive = false;
		Destroy(transform.parent.gameObject);
	}
}
