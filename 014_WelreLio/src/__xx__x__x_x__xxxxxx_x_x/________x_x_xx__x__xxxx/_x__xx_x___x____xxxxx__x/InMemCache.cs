/*
 * Keeps three separate in-memory stores keyed by Guid: receipts, data exchange windows, and lists
 * of extra common sync point ids per brain id. Each setter passes a key and a value to its store,
 * and each getter reads back by that same key. A value can therefore be read only after its setter
 * has run with that id. All state lives in these fields, so it lasts only as long as this
 * instance.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx._x__xx_x___x____xxxxx__x
{
    public sealed class InMemCache : ICoreCache
    {
        private readonly WelreLio.__xxx_xxxxx_xxxx__xxx_._xx__xx_xxxxx__xxxxx_xx_<Guid, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_> IntSyncJobUploadReceipts = new();

        private readonly WelreLio.__xxx_xxxxx_xxxx__xxx_._xx__xx_xxxxx__xxxxx_xx_<Guid, List<Guid>> AdditionalCommonSyncPointIdsByBrainId = new();

        private readonly WelreLio.__xxx_xxxxx_xxxx__xxx_._xx__xx_xxxxx__xxxxx_xx_<Guid, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x._x__x___xx_xxxx_____x___> DataExchangeWindows = new();

        public void ___x_xx__xx_x_x_x_x___(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_ receipt)
        {
            // The key is taken from the receipt itself, so a later lookup must pass that same id
            // value.
            IntSyncJobUploadReceipts.____xx___xx_____xxxx_x_x(receipt._xxxx__xxx______x__x___x, receipt);
        }

        public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_ _x___xx__x_x_x_x_xx___x_(Guid receiptId)
        {
            return IntSyncJobUploadReceipts._xxxxx__x__x___xx____x_x(receiptId);
        }

        public void _____x__xxx_xx_x__xx_x_(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x._x__x___xx_xxxx_____x___ window)
        {
            DataExchangeWindows.____xx___xx_____xxxx_x_x(window._xxxxx_x__xxxx_xxxxx__x_, window);
        }

        public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x._x__x___xx_xxxx_____x___ _x_xxxx_xx__xxx__xxx__x_(Guid windowId)
        {
            return DataExchangeWindows._xxxxx__x__x___xx____x_x(windowId);
        }

        public void __x__x_xxx_xx_____xx_x_(Guid brainId, List<Guid> syncPointIds)
        {
            AdditionalCommonSyncPointIdsByBrainId.____xx___xx_____xxxx_x_x(brainId, syncPointIds);
        }

        public List<Guid> __x____x_x_xx____x___xx(Guid brainId)
        {
            // This getter calls a different lookup member of the store than the receipt and window
            // getters do.
            return AdditionalCommonSyncPointIdsByBrainId.__________xx__xx_xx_xxx(brainId);
        }
    }
}
