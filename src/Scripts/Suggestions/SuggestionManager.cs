/*
 * Holds every registered suggestion by id, together with a priority and a type, and opens the
 * Suggestion popup for one of them. ShowRandomSuggestion collects the unshown, available
 * suggestions at the highest priority found and shows one picked at random. Shown ids are
 * remembered, so the random path offers each suggestion once per session. Every public entry point
 * initializes the manager lazily, so no setup call is needed first.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuggestionManager : Singleton<SuggestionManager> {
  public const string TYPE_TIP = "TYPE_TIP";
  public const string TYPE_SALE = "TYPE_SALE"; 
  public const string TYPE_IAP = "TYPE_IAP"; 
  /// <summary>
  /// One registry entry: the suggestion, its priority for random selection and one of the TYPE_
  /// constants or a custom type string.
  /// </summary>
  struct SuggestionData {
    public Suggestion suggestion;
    public float priority;
    public string type;
  }
  private Dictionary<string, SuggestionData> _suggestions;
  /// <summary>
  /// Ids already shown in a popup; ShowRandomSuggestion skips these, but ShowSuggestion by id does
  /// not.
  /// </summary>
  private List<string> _shownSuggestions;
  private bool _initialized = false;

  public void Initialize() {
    if (_initialized) {
      return;
    }
    DontDestroyOnLoad(this);
    _suggestions = new Dictionary<string, SuggestionData>();
    _shownSuggestions = new List<string>();
    _initialized = true;
  }
  
  private void OnDestroy() {
    if (!_initialized) {
      return;
    }

  }

  public void AddTip(Suggestion tip, float priority) {
    AddSuggestion(tip, priority, TYPE_TIP);
  } 

  public void AddSale(BuyableShopItemSuggestion sale, float priority) {
    AddSuggestion(sale, priority, TYPE_SALE);
  } 

  public void AddIAP(InAppPurchaseSuggestion iap, float priority) {
    AddSuggestion(iap, priority, TYPE_IAP);
  } 

  public void AddSuggestion(Suggestion suggestion, float priority, string type) {
    if (!_initialized) {
      Initialize();
    }
    SuggestionData data = new SuggestionData();
    data.suggestion = suggestion;
    data.priority = priority;
    data.type = type;
    // Dictionary.Add throws ArgumentException when a suggestion with the same id was already
    // added.
    _suggestions.Add(suggestion.id, data);
  }

  public bool ShowRandomSuggestion(string type="") {
    Debug.Log("ShowRandomSuggestion");
    if (!_initialized) {
      Initialize();
    }
    List<SuggestionData> sugs = new List<SuggestionData>();
    // Starts at 0, so suggestions with negative priority never qualify. Trace for priorities 1, 3,
    // 3, 2: the 1 is kept, the first 3 clears the list and is kept, the second 3 is added and the
    // 2 is skipped, which leaves two candidates.
    float priority = 0f;
    foreach (SuggestionData data in _suggestions.Values) {
      // An empty type accepts suggestions of every type.
      if (string.IsNullOrEmpty(type) || data.type == type) {
        if (!_shownSuggestions.Contains(data.suggestion.id) && data.suggestion.available && data.priority >= priority) {
          if (data.priority > priority) {
            sugs.Clear();
            priority = data.priority;
          }
          sugs.Add(data);
        }
      }
    }
    if (sugs.Count > 0) {
      // Unity's integer Random.Range excludes the upper bound, so any index from 0 to Count-1 can
      // be chosen.
      return _ShowSuggestion(sugs[Random.Range(0, sugs.Count)].suggestion.id);
    }
    return false;
  }

  public bool ShowSuggestion(string id) {
    if (!_initialized) {
      Initialize();
    }
    if (_suggestions.ContainsKey(id)) {
      // Showing by id still requires availability but ignores whether the suggestion was shown
      // before.
      if (_suggestions[id].suggestion.available)
        return _ShowSuggestion(id);
    }
    return false;
  }

  private bool _ShowSuggestion(string id) {
    if (_suggestions.ContainsKey(id)) {
      // A NullSuggestion opens nothing, returns false and is not recorded as shown, so the random
      // path may pick it again later.
      if (!(_suggestions[id].suggestion is NullSuggestion)) {
        Debug.Log("Showing suggestion " + id);
        GameObject go = Singleton<PopupManager>.Instance.openPopup("Suggestion");
        var popup = go.GetComponent<SuggestionPopup>();
        // The popup may already have run HandlePopupOpen or may run it later; its suggestion
        // setter and open handler together fill the content in either order.
        popup.suggestion = _suggestions[id].suggestion;
        if (!_shownSuggestions.Contains(id)) {
          _shownSuggestions.Add(id);
        }
        return true;
      }
    }
    return false;
  }
}
