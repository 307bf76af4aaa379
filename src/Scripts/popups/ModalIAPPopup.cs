/*
 * Shows a status panel for in-app purchases and restores. A start event reveals the panel with a
 * spinner and a verifying title. Any result event hides the spinner, shows a result title and
 * closes the panel one second later. Titles are language ids resolved through LanguageManager, and
 * a failed purchase asks InAppPurchaseManager to reload its data.
 */
using UnityEngine;

public class ModalIAPPopup : MonoBehaviour
{
	private GameObject _popup;

	public UILabel titleLabel;
	public GameObject spinner;

	private void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.PURCHASE_STARTED,_HandlePurchaseStarted);
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.PURCHASE_SUCCESS,_HandlePurchaseSuccess);
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.PURCHASE_FAILED,_HandlePurchaseFailed);
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.PURCHASE_CANCELLED,_HandlePurchaseCancelled);

		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.RESTORE_PURCHASES_STARTED,_HandleRestoreStarted);
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.RESTORE_PURCHASES_SUCCESS,_HandleRestoreSuccess);
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.RESTORE_PURCHASES_FAILED,_HandleRestoreFailed);

		// Every handler shows or hides this child, named PopupButton, and it starts hidden.
		_popup = ZentaVel.FindChildByName(gameObject, "PopupButton");
		_popup.SetActive(false);
	}

	private void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.PURCHASE_STARTED,_HandlePurchaseStarted);
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.PURCHASE_SUCCESS,_HandlePurchaseSuccess);
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.PURCHASE_FAILED,_HandlePurchaseFailed);
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.PURCHASE_CANCELLED,_HandlePurchaseCancelled);

			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.RESTORE_PURCHASES_STARTED,_HandleRestoreStarted);
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.RESTORE_PURCHASES_SUCCESS,_HandleRestoreSuccess);
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.RESTORE_PURCHASES_FAILED,_HandleRestoreFailed);
		}
	}
		
	/// <summary>
	/// Shared by both start handlers: it turns the spinner on, sets the verifying text, then shows
	/// the panel.
	/// </summary>
	private void	_OpenPopup(string languageId)
	{
		spinner.SetActive(true);
		titleLabel.text = Singleton<LanguageManager>.Instance.GetById(languageId);
		_popup.SetActive(true);
	}

	private void	_CompletePurchase(string languageId)
	{
		spinner.SetActive(false);
		titleLabel.text = Singleton<LanguageManager>.Instance.GetById(languageId);

		// Invoke calls _ClosePopup by name after one second of scaled time, so the result title
		// stays visible for that second.
		Invoke("_ClosePopup",1);
	}

	private void	_ClosePopup()
	{
		_popup.SetActive(false);
	}

	private void	_HandlePurchaseStarted(BaseEvent evt)
	{
		_OpenPopup("PURCHASE_VERIFYING");
	}

	private void	_HandleRestoreStarted(BaseEvent evt)
	{
		_OpenPopup("RESTORE_PURCHASES_VERIFYING");
	}

	private void	_HandlePurchaseSuccess(BaseEvent evt)
	{
		_CompletePurchase("PURCHASE_COMPLETE");
	}

	private void	_HandlePurchaseFailed(BaseEvent evt)
	{
		_CompletePurchase("PURCHASE_FAILED");

		// The reload is skipped when the store reports it is unavailable. The failure title is
		// shown either way.
		if(Singleton<InAppPurchaseManager>.Instance.isAvailable)
		{
			Singleton<InAppPurchaseManager>.Instance.LoadData();
		}
	}

	private void	_HandlePurchaseCancelled(BaseEvent evt)
	{
		_CompletePurchase("PURCHASE_CANCELLED");
	}

	private void	_HandleRestoreSuccess(BaseEvent evt)
	{
		_CompletePurchase("RESTORE_PURCHASES_COMPLETE");
	}

	private void	_HandleRestoreFailed(BaseEvent evt)
	{
		_CompletePurchase("RESTORE_PURCHASES_FAILED");
	}
}
