/*
 * Base for stage controllers with a two-step start. Start raises the Started callback and runs the
 * subclass's OnStart. A later Update then finishes the start by calling OnStartCompleted, unless a
 * pending reset uses up that Update first.
 */
using System;
using WelreLio.Graphics;
using WelreLio.Cloud;
using WelreLio.Cloud.Storage;




namespace WelreLio.Rendering
{
    public abstract class StageControllerBase : IStageController
    {
        /// <summary>
        /// Set by Start and cleared only after OnStartCompleted runs; while it is true, each Update
        /// tries to complete the start.
        /// </summary>
        private bool _isStarting;
        private bool _resetPending;
        protected readonly Stage
            _stage;




        public StageControllerBase(Stage
            stage)
        {
            _stage = stage;
        }




        public abstract void OnStartCompleted();
        public abstract void OnStart();





        public Stage
            GetStage()
        {
            return _stage;
        }





        public void
            HandleEvent(
            StageEvent stageEvent, bool handled)
        {
        }

        public System.Action Started { get; set; }

        public bool IsBusy()
        {
            return false;
        }

        public void Start()
        {
            _isStarting = true;
            // Started listeners run before the subclass's OnStart, and the null-conditional call
            // skips them when none are attached.
            Started?.Invoke();
            OnStart();
        }



        private void CompleteStart()
        {
            // A pending reset takes one whole Update: the frame rate is set and the flag cleared,
            // but _isStarting stays true, so the next Update completes the start.
            if (_resetPending)
            {
                _stage.FrameRate = 12f;
                _resetPending = false;
                return;
            }

            OnStartCompleted();
            _isStarting = false;
        }

        public void Update()
        {
            if (_isStarting)
            {
                CompleteStart();
            }
        }
    }
}
