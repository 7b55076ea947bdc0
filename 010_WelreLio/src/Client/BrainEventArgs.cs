using System;
using WelreLio.Common.Models;

namespace WelreLio.Client {
    /// <summary>
    /// Event data carrying an account id and the brain the event concerns.
    /// </summary>
    public class BrainEventArgs : EventArgs {
        public readonly Guid AccountId;
        public readonly BrainInfo Brain;

        public BrainEventArgs(Guid accountId, BrainInfo brain) {
            AccountId = accountId;
            Brain = brain;
        }
    }
}
