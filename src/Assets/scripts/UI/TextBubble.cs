/*
 * Sizes a popup bubble around its text labels and animates it open and shut by tweening the
 * background sprite's width and height with iTween. The calls run in order: Init, SetTitle and
 * SetTexts, then Open and later Close. SetTexts records the full size that Open tweens to, and
 * Open first shrinks the sprite to the minimum sizes. Opening grows the width and then the height
 * and shows the popin items; closing hides them, shrinks the height and then the width, and
 * destroys the GameObject.
 */
using UnityEngine;
using System.Collections;

public class TextBubble : MonoBehaviour
{
  public delegate void TutorialPanelHandler(TextBubble textBubble);

  public event TutorialPanelHandler OnClose;
  public event TutorialPanelHandler OnOpen;

  // in hud coordinates
  public float paddingTop;
  public float paddingBottom;
  public float textPadding;
  public bool bottomAlligned;
  public float backgroundMinWidth;
  public float backgroundMinHeight;

  /// <summary>
  /// This is the target size for opening, captured from the sprite at the end of SetTexts.
  /// </summary>
  private float _backgroundFullWidth;
  private float _backgroundFullHeight;

  public UILabel titleLabel;
  public UILabel[] textLabels;
  public GameObject[] popinItems;

  private const float _TWEEN_TIME = .2f;

  private GameObject _background;
  private UISprite _backgroundSprite;
  private GameObject _topItemsContainer;
  private GameObject _bottomItemsContainer;
  private string _openCallback;
  private GameObject _openCallbackTarget;
  private string _closeCallback;
  private GameObject _closeCallbackTarget;

  /// <summary>
  /// Lets a pending callback from an opening tween drop out once Close has begun, and the reverse.
  /// </summary>
  private BubbleState _state;

  void OnDestroy()
  {
    iTween.Stop(gameObject);
  }

  public void Init()
  {
    _background = ZentaVel.FindChildByName(gameObject, "Background");
    _backgroundSprite = _background.GetComponent<UISprite>();
    // Only the container on the growing side is looked up; the other one stays null.
    if (bottomAlligned)
    {
      _topItemsContainer = ZentaVel.FindChildByName(gameObject, "TopItemsContainer");
    }
    else
    {
      _bottomItemsContainer = ZentaVel.FindChildByName(gameObject, "BottomItemsContainer");
    }

    foreach (GameObject popinItem in popinItems)
    {
      popinItem.SetActive(false);
    }

    Singleton<EventManager>.Instance.DispatchEvent(new TextBubbleEvent(TextBubbleEvent.INIT));
  }

  public void SetTitle(string text)
  {
    titleLabel.text = text;
  }

  public void SetTexts(string[] texts)
  {
    // fill labels and get total height

    float totalHeight = 0;
    // texts must have at least as many entries as textLabels. Null or empty entries clear the
    // label and add no height, but every label after the first still adds textPadding. Example:
    // heights 40 and 20 with textPadding 10 give a totalHeight of 70.
    for (int i = 0; i < textLabels.Length; i++)
    {
      UILabel textLabel = textLabels[i];
      float textLabelHeight = 0;
      if (texts[i] != null && texts[i] != string.Empty)
      {
        textLabel.text = texts[i];
        textLabelHeight = textLabel.localSize.y;
      }
      else
      {
        textLabel.text = string.Empty;
      }
      totalHeight += textLabelHeight;

      if (i > 0)
      {
        totalHeight += textPadding;
      }
    }

    // set each label pos

    float yPos = _background.transform.localPosition.y +
      (bottomAlligned ? (paddingBottom + totalHeight) : -paddingTop);

    // Labels are stacked downward from yPos. Bottom-aligned bubbles start paddingBottom plus the
    // text height above the background's y, and others start paddingTop below it. Each label then
    // moves the next one down by its own height plus textPadding.
    for (int i = 0; i < textLabels.Length; i++)
    {
      UILabel textLabel = textLabels[i];
      Vector3 pos = textLabel.transform.localPosition;
      pos.y = yPos;
      textLabel.transform.localPosition = pos;

      float textLabelHeight = textLabel.localSize.y;

      yPos -= textLabelHeight + textPadding;
    }

    // fix background height
    _backgroundSprite.height = (int)(paddingTop + paddingBottom + totalHeight);

    // save full sizes
    _backgroundFullWidth = _backgroundSprite.width;
    // The width is whatever the sprite has at this point, so a width set before SetTexts becomes
    // the opening target.
    _backgroundFullHeight = _backgroundSprite.height;

    // fix items top position
    if (bottomAlligned && _topItemsContainer != null)
    {
      // The extra items sit on the background's far edge: above it when the bubble is
      // bottom-aligned, below it otherwise.
      Vector3 pos = _topItemsContainer.transform.localPosition;
      pos.y = _background.transform.localPosition.y + _backgroundFullHeight;
      _topItemsContainer.transform.localPosition = pos;
    }
    else if (_bottomItemsContainer != null)
    {
      Vector3 pos = _bottomItemsContainer.transform.localPosition;
      pos.y = _background.transform.localPosition.y - _backgroundFullHeight;
      _bottomItemsContainer.transform.localPosition = pos;
    }
  }

  public void Open()
  {
    // set background to min sizes
    _backgroundSprite.width = (int)backgroundMinWidth;
    _backgroundSprite.height = (int)backgroundMinHeight;

    _OpenHorizontally();
  }

  private void _OpenHorizontally()
  {
    _state = BubbleState.OPENING;

    // stop tweens
    iTween.Stop(gameObject);

    // If the sprite is already at full width, the horizontal step is skipped and the vertical step
    // runs directly.
    if (_backgroundSprite.width == _backgroundFullWidth)
    {
      _OpenVertically();
    }
    else
    {
      Hashtable param = new Hashtable();
      param.Add("time", _TWEEN_TIME);
      param.Add("from", _backgroundSprite.width);
      param.Add("to", _backgroundFullWidth);
      param.Add("ignoretimescale", false);
      param.Add("easetype", "easeOutQuad");
      param.Add("onupdate", "_UpdateHorizontalSize");
      // oncomplete chains the next stage by method name on this GameObject, and onupdate writes
      // each tweened value into the sprite.
      param.Add("oncomplete", "_OpenVertically");
      param.Add("oncompletetarget", gameObject);
      iTween.ValueTo(gameObject, param);
    }
  }

  private void _OpenVertically()
  {
    // A Close issued during the width tween sets CLOSING, so this late callback does nothing.
    if (_state != BubbleState.OPENING)
    {
      return;
    }

    // stop tweens
    iTween.Stop(gameObject);

    if (_backgroundSprite.height == _backgroundFullHeight)
    {
      _HandleOpenCompleted();
    }
    else
    {
      Hashtable param = new Hashtable();
      param.Add("time", _TWEEN_TIME);
      param.Add("from", _backgroundSprite.height);
      param.Add("to", _backgroundFullHeight);
      param.Add("ignoretimescale", false);
      param.Add("easetype", "easeOutQuad");
      param.Add("onupdate", "_UpdateVerticalSize");
      param.Add("oncomplete", "_HandleOpenCompleted");
      param.Add("oncompletetarget", gameObject);
      iTween.ValueTo(gameObject, param);
    }
  }

  private void _HandleOpenCompleted()
  {
    _state = BubbleState.OPENED;

    foreach (GameObject popinItem in popinItems)
    {
      popinItem.SetActive(true);
    }

    if (OnOpen != null)
    {
      OnOpen(this);
    }

    Singleton<EventManager>.Instance.DispatchEvent(new TextBubbleEvent(TextBubbleEvent.OPEN_COMPLETED));
  }

  public void Close()
  {
    foreach (GameObject popinItem in popinItems)
    {
      popinItem.SetActive(false);
    }

    _CloseVertically();
  }

  private void _CloseVertically()
  {
    _state = BubbleState.CLOSING;

    // stop tweens
    iTween.Stop(gameObject);

    // Each close step compares against the minimum sizes that Open uses, so a bubble already at a
    // minimum skips that tween.
    if (_backgroundSprite.height == backgroundMinHeight)
    {
      _CloseHorizontally();
    }
    else
    {
      Hashtable param = new Hashtable();
      param.Add("time", _TWEEN_TIME);
      param.Add("from", _backgroundSprite.height);
      param.Add("to", backgroundMinHeight);
      param.Add("ignoretimescale", false);
      param.Add("easetype", "easeInQuad");
      param.Add("onupdate", "_UpdateVerticalSize");
      param.Add("oncomplete", "_CloseHorizontally");
      param.Add("oncompletetarget", gameObject);
      iTween.ValueTo(gameObject, param);
    }
  }

  private void _CloseHorizontally()
  {
    if (_state != BubbleState.CLOSING)
    {
      return;
    }

    // stop tweens
    iTween.Stop(gameObject);

    if (_backgroundSprite.width == backgroundMinWidth)
    {
      _HandleCloseCompleted();
    }
    else
    {
      Hashtable param = new Hashtable();
      param.Add("time", _TWEEN_TIME);
      param.Add("from", _backgroundSprite.width);
      param.Add("to", backgroundMinWidth);
      param.Add("ignoretimescale", false);
      param.Add("easetype", "easeInQuad");
      param.Add("onupdate", "_UpdateHorizontalSize");
      param.Add("oncomplete", "_HandleCloseCompleted");
      param.Add("oncompletetarget", gameObject);
      iTween.ValueTo(gameObject, param);
    }
  }

  private void _HandleCloseCompleted()
  {
    _state = BubbleState.CLOSED;

    if (OnClose != null)
    {
      OnClose(this);
    }

    // Destroy takes effect at the end of the frame, so the event below is still dispatched;
    // OnDestroy then stops any tween.
    Destroy(gameObject);

    Singleton<EventManager>.Instance.DispatchEvent(new TextBubbleEvent(TextBubbleEvent.CLOSE_COMPLETED));
  }

  private void _UpdateHorizontalSize(float value)
  {
    _backgroundSprite.width = (int)value;
  }

  private void _UpdateVerticalSize(float value)
  {
    _backgroundSprite.height = (int)value;
  }

  private bool _ScaleOnTarget(Vector3 a, Vector3 b)
  {
    return a.x == b.x && a.y == b.y;
  }

  /// <summary>
  /// Tracks the open and close sequence. OPENED and CLOSED are only written; the checks use OPENING
  /// and CLOSING.
  /// </summary>
  private enum BubbleState
  {
    CLOSED,
    CLOSING,
    OPENED,
    OPENING
  }
}
