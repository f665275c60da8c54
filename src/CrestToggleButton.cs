/*
 * Cycles a crest through three states by fading in the sprite at the state's index and fading out
 * the other two, then reports each change through a delegate and SendMessage. Set is the single
 * path for changes: before Start it only stores the state, and afterwards it acts only when the
 * state differs.
 */
using UnityEngine;

public class CrestToggleButton : MonoBehaviour
{
    public enum CrestState { MOS, Zod, User };
	
	public InteractManager sceneManager;
	
	public CrestState currentState = CrestState.MOS;
	
	/// <summary>
	/// Refers to the instance that is sending a change, only while Set runs its notifications;
	/// otherwise null.
	/// </summary>
	static public CrestToggleButton current;
    public UISprite[] toggleSprites;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;

	bool mStarted = false;
	Transform mTrans;

	/// <summary>
	/// Writes go through Set, so they tween and notify like a click.
	/// </summary>
	public CrestState CurrentState { get { return currentState; } set { Set(value); } }

	/// <summary>
	/// toggleSprites must hold at least three sprites, indexed in state order: 0 MOS, 1 Zod, 2
	/// User.
	/// </summary>
	void Awake() { 
	  	mTrans = transform;
	
		TweenAlpha.Begin(toggleSprites[0].gameObject, 0.15f, 1.0f);
		TweenAlpha.Begin(toggleSprites[1].gameObject, 0.15f, 0.0f);
		TweenAlpha.Begin(toggleSprites[2].gameObject, 0.15f, 0.0f);
	}
	
	/// <summary>
	/// Before Start, Set only records the state; Start replays it from the MOS sprite that Awake
	/// shows, so a state other than MOS is shown and sends the events.
	/// </summary>
	void Start() {
		if (eventReceiver == null)
			eventReceiver = gameObject;
		mStarted = true;
		CrestState initialState = currentState;
		currentState = CrestState.MOS;
		Set(initialState);
	}

	/// <summary>
	/// Goes back to MOS from any state.
	/// </summary>
	public void RevertToMOS() {
		Set(CrestState.MOS);
	}
	
	void OnClick() { 
		Debug.Log("OnClick()");
		switch(currentState)
        {
            case CrestState.MOS:
                Set(CrestState.Zod);
                break;
            // Zod leads to User, except in UDT mode, where the cycle skips User and returns to
            // MOS.
            case CrestState.Zod:
                if (sceneManager.currentMode == InteractManager.InteractMode.UDT)
                {
                    Set(CrestState.MOS);
                }
                else
                {
                    Set(CrestState.User);
                }
                break;
            case CrestState.User:
                Set(CrestState.MOS);
                break;
        }
    }
	
	void Set(CrestState theState) {
		Debug.Log("Setting state to: " + theState);
		if (!mStarted) {
            currentState = theState;
		} else if (currentState != theState) 
		{
            currentState = theState;

			switch(currentState)
			{
                case CrestState.MOS:
					TweenAlpha.Begin(toggleSprites[0].gameObject, 0.15f, 1.0f);
					TweenAlpha.Begin(toggleSprites[1].gameObject, 0.15f, 0.0f);
					TweenAlpha.Begin(toggleSprites[2].gameObject, 0.15f, 0.0f);
					break;
                case CrestState.Zod:
					TweenAlpha.Begin(toggleSprites[0].gameObject, 0.15f, 0.0f);
					TweenAlpha.Begin(toggleSprites[1].gameObject, 0.15f, 1.0f);
					TweenAlpha.Begin(toggleSprites[2].gameObject, 0.15f, 0.0f);
					break;
                case CrestState.User:
					TweenAlpha.Begin(toggleSprites[0].gameObject, 0.15f, 0.0f);
					TweenAlpha.Begin(toggleSprites[1].gameObject, 0.15f, 0.0f);
					TweenAlpha.Begin(toggleSprites[2].gameObject, 0.15f, 1.0f);
					break;
			}
			
			current = this;
			
			// The delegate fires before SendMessage; a receiver with no method named functionName
			// is ignored because of DontRequireReceiver.
			if (onStateChange != null)
				onStateChange(currentState);
			
			// Notify the listeners
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, currentState, SendMessageOptions.DontRequireReceiver);

			current = null;
		}
	}

    /// <summary>
    /// Signature for onStateChange listeners, which receive the new state.
    /// </summary>
    public delegate void OnStateChange(CrestState state);
}
