/*
 * Builds and animates the level-up popup. _Init runs three steps in order: _InitGameObjects finds
 * the named child objects, _InitAnimations slides them into place on staggered delays, and
 * _InitContent fills in texts from the selected world and the level just finished, places the
 * stars and starts a coin count-up tween. When the coin tween completes, the sun rays scale in and
 * the seal drops in; the seal's completion plays the star particle, shakes the popup and
 * dispatches LEVEL_SEAL_SHOWN. The Next button handler added in _InitContent is removed again in
 * _HandleNext and in _Cleanup.
 */
using UnityEngine;
using System.Collections;

public class LevelUpPopup : BasePopup {
    protected GameObject _title;
    protected GameObject _wizardTitle;
    protected GameObject _wizardTitle2;
    protected GameObject _seal;
    protected GameObject _levelCount;
    protected GameObject _earnedLabel;
    protected GameObject _starContainer;
    protected GameObject _sunRays;
    protected GameObject _nextButton;
    protected GameObject _coins;
    protected GameObject _manaMeter;
    protected GameObject _coinsLabel;
    protected GameObject _messageText;

    protected GameObject _diploma;
    protected GameObject _diplomaBackgroundContainer;
    protected GameObject _diplomaBackground;
    private Vector3 _diplomaBackgroundScale;

    /// <summary>
    /// Base delay in seconds, added to every slide-in delay and also passed with LEVEL_UP_START; a
    /// subclass must change it before _Init runs for it to take effect.
    /// </summary>
    protected float _delay = 0.5f;

    /// <summary>
    /// Stars created by _AddStars, kept so that a later call can destroy them before building a new
    /// set.
    /// </summary>
    private ArrayList _stars = new ArrayList();

    protected override void _Cleanup() {
        // Matches the += in _InitContent, so the button keeps no handler pointing at this popup
        // after cleanup.
        this._nextButton.GetComponent<UIDelegateButton>().Release -= this._HandleNext;
    }

    protected override void _Init() {
        // Order matters: the animation and content steps use the references that _InitGameObjects
        // stores, and would hit null fields if run first.
        this._InitGameObjects();
        this._InitAnimations();
        this._InitContent();
    }

    protected virtual void _InitGameObjects() {
        this._title = ZentaVel.FindChildByName(this.gameObject, "CongratulationsText");
        this._wizardTitle = ZentaVel.FindChildByName(this.gameObject, "WizardTitleLabel");
        this._wizardTitle2 = ZentaVel.FindChildByName(this.gameObject, "WizardTitleLabel2");
        this._seal = ZentaVel.FindChildByName(this.gameObject, "Seal");
        // LevelCountLabel is searched only under the seal, and CoinsValueLabel only under Coins.
        this._levelCount = ZentaVel.FindChildByName(this._seal, "LevelCountLabel");
        this._earnedLabel = ZentaVel.FindChildByName(this.gameObject, "EarnedLabel");
        this._diploma = ZentaVel.FindChildByName(this.gameObject, "Diploma");
        this._diplomaBackgroundContainer = ZentaVel.FindChildByName(this._diploma, "BackgroundContainer");
        this._starContainer = ZentaVel.FindChildByName(this.gameObject, "StarContainer");
        this._sunRays = ZentaVel.FindChildByName(this.gameObject, "SunRays");
        this._nextButton = ZentaVel.FindChildByName(this.gameObject, "NextButton");
        this._coins = ZentaVel.FindChildByName(this.gameObject, "Coins");
        this._coinsLabel = ZentaVel.FindChildByName(this._coins, "CoinsValueLabel");
        this._messageText = ZentaVel.FindChildByName(this.gameObject, "MessageText");
    }

    protected virtual void _InitAnimations() {
        // Each element is pushed 1000 units down and moves back up. With the default _delay of 0.5
        // they start at 0.5, 0.6, 0.7, 0.8 and 0.9 s, the message at 1.9 s and the Next button at
        // 2.0 s.
        this._AnimateIn(this._title, new Vector3(0, -1000, 0), 0f + this._delay);
        this._AnimateIn(this._wizardTitle, new Vector3(0, -1000, 0), 0.1f + this._delay);
        // Rays stay hidden until the coin tween completes and _HandleCoinTweenComplete scales them
        // in.
        this._sunRays.SetActive(false);
        this._AnimateIn(this._wizardTitle2, new Vector3(0, -1000, 0), 0.2f + this._delay);
        this._AnimateIn(this._diploma, new Vector3(0, -1000, 0), 0.2f + this._delay);
        this._AnimateIn(this._starContainer, new Vector3(0, -1000, 0), 0.2f + this._delay);
        this._AnimateIn(this._earnedLabel, new Vector3(0, -1000, 0), 0.3f + this._delay);
        this._AnimateIn(this._coins, new Vector3(0, -1000, 0), 0.4f + this._delay);
        // A subclass returning false from _AnimateMessageImmediatly leaves the message at its
        // scene position, with no slide-in from this method.
        if(this._AnimateMessageImmediatly()) {
            this._AnimateIn(this._messageText, new Vector3(0, -1000, 0), 1.40f + this._delay);
        }
        this._AnimateIn(this._nextButton, new Vector3(0, -1000, 0), 1.50f + this._delay);
    }

    protected virtual bool _AnimateMessageImmediatly() {
        return true;
    }

    protected virtual void _InitContent() {
        string selectedWorldId = Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld");
        // The selected world's int var holds how many of its levels are done. World.DoLevelUp
        // raises it before the popup opens, so previousLevel is the level that was just finished.
        int selectedWorldLevel = Singleton<VarManager>.Instance.GetVar<int>(selectedWorldId);
        WorldLevel wl = Singleton<WorldManager>.Instance.currentWorld.previousLevel;
        float levelValue = wl.levelValue;
        // Below finalWorldLevel the regular level-up texts are used; at or above it the master
        // texts are used, and the world name moves after the title.
        if(selectedWorldLevel < Singleton<SettingsManager>.Instance.finalWorldLevel) {
            this._title.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("LEVEL_UP_TITLE");
            this._messageText.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("LEVEL_UP_MESSAGE");
            this._wizardTitle2.GetComponent<UILabel>().text = Singleton<WorldManager>.Instance.currentWorld.GetName() + " " + Singleton<LanguageManager>.Instance.GetById("DIPLOMA_TITLE");
        } else {
            this._title.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("MASTER_LEVEL_UP_TITLE");
            this._messageText.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("MASTER_LEVEL_UP_MESSAGE");
            this._wizardTitle2.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("MASTER_TITLE") + " " + Singleton<WorldManager>.Instance.currentWorld.GetName();
        }

        this._wizardTitle.GetComponent<UILabel>().text = Singleton<WorldManager>.Instance.currentWorld.GetName();
        // The key is built by appending the level count, so a count of 2 reads "DIPLOMA_LABEL2".
        this._levelCount.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("DIPLOMA_LABEL" + selectedWorldLevel);
        this._coinsLabel.GetComponent<UILabel>().text = "0";
        // The diploma background prefab is chosen by the finished level's id and attached under
        // BackgroundContainer.
        this._diplomaBackground = NGUITools.AddChild(this._diplomaBackgroundContainer, Singleton<ResourceManager>.Instance.GetByName("DIPLOMA_BACKGROUND" + wl.id));
        
        this._AddStars(levelValue);

        // The seal stays hidden until _ShowSeal runs after the coin tween.
        this._seal.SetActive(false);
        // Invoke calls by method name, so renaming _UpdateRays only fails at runtime. The 0.01 s
        // wait runs it after this frame's setup.
        this.Invoke("_UpdateRays", 0.01f);

        // The count runs from 0 to the level's coin reward over 1 s after a 1 s wait. iTween finds
        // the start, update and complete handlers by name on this popup's gameObject.
        Hashtable hCoinTween = new Hashtable();
        hCoinTween.Add("from", 0);
        hCoinTween.Add("to", wl.coinsReward);
        hCoinTween.Add("time", 1);
        hCoinTween.Add("delay", 1);
        hCoinTween.Add("onstart", "_HandleCoinTweenStart");
        hCoinTween.Add("oncomplete", "_HandleCoinTweenComplete");
        hCoinTween.Add("onupdate", "_UpdateCoinTween");
        iTween.ValueTo(gameObject, hCoinTween);

        Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.LEVEL_UP_START, null, this._delay));

        // Subscribed last, after the content is in place; it is removed in _HandleNext and
        // _Cleanup.
        this._nextButton.GetComponent<UIDelegateButton>().Release += this._HandleNext;
    }

    /// <summary>
    /// More than 6 stars are split over two rows of ceil(amount/2) and the rest; otherwise one row,
    /// with stars spaced 45 units apart. Example, 8 stars: row 0 has 4 at x -90..45, y 45; row 1
    /// has 4, offset by +25 because 8 is even, at x -65..70, y 0. For 5 stars: one row at x
    /// -112.5..67.5, y 22.5.
    /// </summary>
    private void _AddStars(float amount, bool locked = false) {
        foreach(GameObject star in this._stars) {
            Destroy(star);
        }
        this._stars = new ArrayList();

        float ca = amount;
        float rows = amount > 6 ? 2 : 1;


        for(int r = 0; r < rows; r++) {
            float perRow = Mathf.Min(ca, Mathf.Ceil(amount / rows));
            ca -= perRow;
            float offs = perRow > 1 ? -(perRow/2) * 45 : 0;
            // The extra 25 applies only to the second row and only when the total is even.
            if(r > 0 && amount % 2 == 0) {
                offs += 25;
            }

            // rowOffs raises the first row so the rows sit around the container's origin: 22.5 for
            // one row, 45 for two.
            float rowOffs = 45 * rows / 2;
            
            for(int i = 0; i < perRow; i++) {
                GameObject star = NGUITools.AddChild(this._starContainer, Singleton<ResourceManager>.Instance.GetByName("STAR"));
                Star starScript = star.GetComponent<Star>();
                starScript.locked = locked;
                star.transform.localPosition = new Vector3(i * 45 + offs, -r * 45 + rowOffs,  0);
                this._stars.Add(star);
            }
        }
    }

    /// <summary>
    /// Receives each intermediate value of the ValueTo tween started in _InitContent.
    /// </summary>
    private void _UpdateCoinTween(int val) {
        this._coinsLabel.GetComponent<UILabel>().text = val.ToString();
    }

    private void _HandleCoinTweenStart() {
        // Starts the looping coin effect while the count runs; _HandleCoinTweenComplete stops it.
        Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.START_COIN_LOOP, null, 0));
    }

    private void _HandleCoinTweenComplete() {
        Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.STOP_COIN_LOOP, EffectEvent.NATURAL, 0));
        // The rays start at zero scale and grow to 300 in 0.3 s, at the same time as the seal
        // appears.
        this._sunRays.transform.localScale = new Vector3(0,0,0);
        this._sunRays.SetActive(true);
        Hashtable arguments = new Hashtable();
        arguments.Add("x", 300);
        arguments.Add("y", 300);
        arguments.Add("z", 300);
        arguments.Add("islocal", true);
        arguments.Add("time", 0.3f);
        iTween.ScaleTo(this._sunRays, arguments);
        this._ShowSeal();
    }

    protected virtual void _HandleNext(UIDelegateButton uiDelegateButton, System.Object data) {
        // Unsubscribing first means further releases of the button no longer reach this handler
        // while the popup closes.
        this._nextButton.GetComponent<UIDelegateButton>().Release -= this._HandleNext;
        Singleton<PopupManager>.Instance.ClosePopup(this.gameObject);
    }

    private void _ShowSeal() {
        // The seal is looked up again by name rather than taken from _seal.
        GameObject seal = ZentaVel.FindChildByName(this.gameObject, "Seal");
        // The seal starts at 20 times its size and shrinks to 1 in 0.2 s. Its completion calls
        // _HandleAnimateInComplete on this popup's gameObject.
        seal.transform.localScale = new Vector3(20, 20, 20);
        seal.SetActive(true);
        Hashtable arguments = new Hashtable();
        arguments.Add("time", 0.2f);
        arguments.Add("islocal", true);
        arguments.Add("ignoretimescale", false);
        arguments.Add("easetype", iTween.EaseType.easeInCirc);
        arguments.Add("oncompletetarget", this.gameObject);
        arguments.Add("oncomplete", "_HandleAnimateInComplete");
        arguments.Add("scale", new Vector3(1, 1, 1));
        iTween.ScaleTo(seal, arguments);
    }

    private void _HandleAnimateInComplete() {
        // A child named StarParticle with a ParticleSystem must exist, or this throws.
        GameObject particle = ZentaVel.FindChildByName(this.gameObject, "StarParticle");
        particle.GetComponent<ParticleSystem>().Play();
        this._Shake();
        Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.LEVEL_SEAL_SHOWN, null, 0));
    }

    private void _UpdateRays() {
        GameObject rays = ZentaVel.FindChildByName(this.gameObject, "SunRays");
        rays.GetComponent<SunRays>().SetColors(
            new Color(219f/255f, 1f, 1f, 0),
            new Color(219f/255f, 1f, 219f/255f, 0.30f)
        );
    }

    /// <summary>
    /// The current local position becomes the target, the object is displaced by offset, and then
    /// it tweens back over 0.6 s with easeOutBack. Calling this again before the first tween ends
    /// would take the displaced position as the new target.
    /// </summary>
    protected void _AnimateIn(GameObject go, Vector3 offset, float delay) {
        Vector3 pos = go.transform.localPosition;
        go.transform.localPosition = pos + offset;

        this._Animate(go, pos, 0.6f, delay, null);
    }

    /// <summary>
    /// oncomplete is attached only when a handler name is given, and is then always sent to this
    /// popup's gameObject.
    /// </summary>
    protected void _Animate(GameObject go, Vector3 pos, float time, float delay = 0, string onCompleteHandler = null) {
        Hashtable arguments = new Hashtable();
        arguments.Add("time", time);
        arguments.Add("islocal", true);
        arguments.Add("delay", delay);
        arguments.Add("ignoretimescale", false);
        arguments.Add("position", pos);
        arguments.Add("easetype", iTween.EaseType.easeOutBack);
        if(onCompleteHandler != null) {
            arguments.Add("oncomplete", onCompleteHandler);
            arguments.Add("oncompletetarget", this.gameObject);
        }
        iTween.MoveTo(go, arguments);
    }

    /// <summary>
    /// A short 0.3 s shake of the whole popup, of 0.02 units on x and y.
    /// </summary>
    private void _Shake() {
        Hashtable arguments = new Hashtable();
        arguments.Add("time", 0.3f);
        arguments.Add("amount", new Vector3(0.02f, 0.02f, 0));
        arguments.Add("easetype", "linear");
        iTween.ShakePosition(this.gameObject, arguments);
    }
}
