/*
 * Pairs a list of brain entries with the account they belong to.
 */
using System.Collections.Generic;
using WelreLio.Common.Models;

namespace WelreLio.Client {
    public class AccountBrains {
        public List<BrainEntry> Brains { get; set; }
        public AccountInfo Account { get; set; }
    }
}
