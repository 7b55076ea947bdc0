using System;
using WelreLio.Core;

namespace WelreLio.Plugins
{
    public abstract class StageControllerBase : IStageController
    {
        #region -- Class-Level Fields --

        private Boolean _isStageActive;
        private Boolean _sceneWasReset;

        protected readonly WelreLio.Core.StageContext _stageContext;

        #endregion

        #region -- Properties --

        public WelreLio.Core.StageContext GetStageContext()
        {
            return _stageContext;
        }

        /// <summary>
        /// If not null, this will be called when it is safe to modify stage data.
        /// Can be called multiple times.
        /// </summary>
        public Action StageReady
        {
            get;
            set;
        }

        public Boolean IsAnimating()
        {
            return false;
        }

        #endregion

        #region -- Construction --

        public StageControllerBase(WelreLio.Core.StageContext stageContext)
        {
            _stageContext = stageContext;
        }

        #endregion

        #region -- Functions --

        public abstract void RecacheScene();
        public void HandleStageUpdate(WelreLio.Core.StageUpdate stageUpdate, Boolean isReset)
        {
        }
        public void OnStageActivated()
        {
            _isStageActive = true;

            // Stage is now active and rendering mode can be set.
            StageReady?.Invoke();

            // Clear Render Actions.
            ClearRenderActions();
        }
        private void Render()
        {
            if (_sceneWasReset == true)
            {
                // Scene was reset.

                // Reset Bubble Light.
                _stageContext.BubbleLight = 12;

                // No longer needed.
                _sceneWasReset = false;
            }
            else
            {
                // Scene updated normally.

                // Recache the Scene.
                RecacheScene();

                _isStageActive = false;
            }
        }

        public void ProcessRenderActions()
        {
            // If stage is active, render.
            if (_isStageActive == true)
            {
                // Process.

                // Render.
                Render();
            }
        }

        public abstract void ClearRenderActions();

        #endregion
    }
}
