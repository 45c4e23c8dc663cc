/*
 * Base MonoBehaviour for a scene's state object that turns Unity lifecycle callbacks into
 * overridable hooks. Start calls StartState, OnDisable pauses, OnEnable resumes only after a
 * pause, Update drives UpdateState while not paused, and OnDestroy calls EndState and detaches the
 * SFS response listener. Update also sends the Escape key to the back action, except while the
 * on-screen keyboard is open, shortly after it closes, or while a status or alert dialog is up.
 * Update and WaitForKeyboardClose share the keyboard flag.
 */
using System.Collections;
using GarsaVik.Notifications;
using SFSAbstract;
using UnityEngine;

namespace GarsaVik.SceneManager.New
{
    // Core Class for Jalvabex's states...
    public abstract class SceneManager : MonoBehaviour, ISFSResponseListner
    {
        /// <summary>
        /// ViewController waits for this to turn true before it finishes a scene switch, so
        /// subclasses set it once their level is ready.
        /// </summary>
        public bool mIsLevelProcessed { get; protected set; }

        protected bool mIsStatePaused;
        public OnClickBackReciver BackActionReciverCB;
        private bool mIsKeyBoardOpen;

        /// <summary>
        /// Returning true lets ViewController.CurrView record the new view and raise OnViewUpdated;
        /// returning false leaves the current view unchanged.
        /// </summary>
        public abstract bool UpdateView(int mViewID);

        private void Start()
        {
            StartState();
        }

        private void OnDestroy()
        {
            EndState();

            if (SFSManager.IsActive) {
                SFSManager.RequestHandler.SetResponseListner(null);
            }
        }

        private void OnDisable()
        {
            mIsStatePaused = true;
            PauseState();
        }

        private void OnEnable()
        {
            // OnEnable also runs once before Start, while the flag is still false, so ResumeState
            // fires only after an earlier OnDisable.
            if (mIsStatePaused) {
                mIsStatePaused = false;
                ResumeState();
            }
        }

        public virtual void EndState()
        {

        }

        public virtual void StartState()
        {
            
        }

        public virtual void UpdateState()
        {
        }

        public virtual void PauseState() 
        { }

        public virtual void ResumeState()
        { }

        public virtual void OnClickBackListener()
        {

        }

        public virtual void TriggerBackAction()
        {
            OnClickBackListener();

            if (BackActionReciverCB != null) {
                BackActionReciverCB(gameObject);
            }
        }

        public virtual void OnStateUpdated(GameState currentState, GameState previousState)
        {

        }

        public virtual void OnViewUpdated(GameState currentState, int currentView, int previousView)
        {

        }

        private void Update()
        {
            if (!mIsStatePaused) {
                UpdateState();
            }

            // Escape is ignored while the keyboard shows and until the coroutine clears the flag,
            // which happens Constants.KeyboardCloseTimer seconds after the keyboard hides.
            if (TouchScreenKeyboard.visible) {
                mIsKeyBoardOpen = true;
                StartCoroutine(WaitForKeyboardClose());
            }
            else if (!mIsKeyBoardOpen && Input.GetKeyDown(KeyCode.Escape)) {
                // A status dialog swallows Escape, and an open alert gets it forwarded to its
                // listener instead of the scene's back action.
                if (StatusDialog.pIsActive) {
                    return;
                }
                else if(AlertDialog.mIsActive) {

                    if (AlertDialog.Instance != null && AlertDialog.Instance.mAlertListner != null) {
                        AlertDialog.Instance.mAlertListner.OnBackAction();
                    }

                    return;
                }
                
                TriggerBackAction();
            }
        }

        private IEnumerator WaitForKeyboardClose()
        {
            while (TouchScreenKeyboard.visible) {
                yield return null;
            }

            yield return new WaitForSeconds(Constants.KeyboardCloseTimer);

            mIsKeyBoardOpen = false;
            yield return 0;
        }

        public virtual void SFSResponse(ResponseStatus status, SFSResponseType type, string cmd = "Null",
                                    object data = null, string errorMsg = "Null")
        {
            
        }
    }
}
