/*
 * Window that always reports it blocks the UI and answers close requests with its CanClose flag,
 * which starts as false.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    using System;

    public class BlockingWindow : __xxxxxx__xxxxx___x_x_xx {
        public BlockingWindow() {
        }

        protected override Boolean OnCloseRequested() {
            return this.CanClose;
        }

        public Boolean CanClose { get; set; }

        public override Boolean ShouldBlockUI {
            get {
                return true;
            }
        }
    }
}
