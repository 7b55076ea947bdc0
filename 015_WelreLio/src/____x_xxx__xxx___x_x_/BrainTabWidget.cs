/*
 * Hosts one tab whose Content is swapped between a header view, a live brain view and an old brain
 * view, and keeps the tab label, mood and statistics banner in step with what is shown.
 * ShowHeader, ShowBrain, ShowOldBrain and ShowFavorite each replace the content and set the shared
 * state: BrainId, the notStarted flag behind IsStarted, and UndoCountReset. ReleaseViews unbinds
 * and releases the brain views, and ShowHeader calls it after switching to the header. Changes to
 * the parent tab label go through Application.Invoke so they run on the UI thread, and they assume
 * Parent is the tab container type used in the casts.
 */
namespace WelreLio.____x_xxx__xxx___x_x_
{
    using System;
    using Xwt;

    /// <summary>
    /// Classe mère contenant soit un onglet Entete, l'affichage actuel d'une brain ou une ancienne brain
    /// </summary>
    public class BrainTabWidget : Widget
    {
        /// <summary>
        /// Gets ou sets indique le contenu de l'onglet si la brain est en mode affichage d'une brain
        /// </summary>
        public __xxx_xxxx_x_x__x__x_x_x BrainView
        {
            // Set only by ShowBrain and cleared by ReleaseViews, so a non-null value means the tab
            // shows a live brain. ReplaceBrain, RestoreFocus and UpdateTabLabel branch on it.
            get; private set;
        } = null;

        /// <summary>
        /// Gets ou sets indique le contenu de l'onglet si la brain est en mode entete
        /// </summary>
        public _____xx_x__x_x__xx_x__xx HeaderView
        {
            // Built once by ShowHeader and reused by later ShowHeader calls. ShowFavorite sets it
            // to null, so the next ShowHeader builds a new one and attaches its selection handler
            // again.
            get; private set;
        } = null;

        /// <summary>
        /// Gets ou sets onglet affichant une ancienne brain
        /// </summary>
        public ____x__xx_x_______xxxx_x OldBrainView
        {
            // Set by ShowOldBrain and set back to null by ReleaseViews after its binding is
            // removed.
            get; private set;
        } = null;

        /// <summary>
        /// XORs each character with a mask built from the key, so applying it twice with the same
        /// key returns the input. The key needs at least four characters, because the first four
        /// are indexed directly.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The four key characters are added as ints and cast back to char, so the base keeps
            // only the low 16 bits of the sum.
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, the mask is (a + index*7) % 255 and stays in
                // 0..254. For example, a base of 400 at index 2 gives (400 + 14) % 255 = 159,
                // which is XORed into that character.
                chars[index] = (char)(chars[index] ^ (a + (index * 7)) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Gets ou sets indication de la mise à zéro du nombre d'annulations
        /// </summary>
        public bool UndoCountReset
        {
            // ShowHeader, ShowOldBrain and ShowBrain set this to true, and nothing in this class
            // sets it back to false.
            get; private set;
        } = false;

        /// <summary>
        /// Gets ou sets identificateur de la brain liée à ce widget
        /// </summary>
        public System.Guid BrainId
        {
            // Changed by the constructor, ShowHeader, ReplaceBrain and ShowOldBrain. ShowBrain
            // passes it unchanged to the new brain view.
            get; private set;
        }

        /// <summary>
        /// Declaration du drapeau indiquant que l'onglet n'a pas encore été démarré
        /// </summary>
        private bool notStarted = true;

        /// <summary>
        /// Initialise une nouvelle instance de la <see cref="BrainTabWidget"/> class.
        /// </summary>
        /// <param name="brainId">Nouvelle brain a créer</param>
        /// <param name="createContent">Indication de création dans Xwt</param>
        /// <param name="openSearch">Indication de l'ouverture du menu de recherche</param>
        public BrainTabWidget(System.Guid brainId, bool createContent, bool openSearch = false)
        {
            // The background is set before any content exists, so it also shows when createContent
            // is false.
            this.BrainId = brainId;
            this.BackgroundColor = ___xx_xx_____x_x__x_x.___xxx_x_xxxx_x___xxxx__;

            // When createContent is false the tab stays empty, and IsStarted stays false until a
            // Show method runs.
            if (createContent)
            {
                ShowHeader(brainId, openSearch);
            }
        }

        /// <summary>
        /// Raffraichit le contenu de l'onglet
        /// </summary>
        private void ClearContent()
        {
            // Detaches the child before disposing it, so Content never points at a disposed
            // widget.
            if (this.Content != null)
            {
                Widget oldContent = this.Content;
                this.Content = null;
                oldContent.Dispose();
            }
        }

        /// <summary>
        /// Affiche la brain d'un favori
        /// </summary>
        /// <param name="favorite">Favori contenant la brain désirée</param>
        /// <param name="openSearch">Indication de l'ouverture du menu de recherche</param>
        public void ShowFavorite(WelreLio.____xx_x_xxxxx_xxxxx___._x__xx_xxx_xxxxxx__xx_ favorite, bool openSearch)
        {
            // The order matters. The old content is removed and disposed, and HeaderView is
            // forgotten before ShowBrain sets the new content, so the label and mood updates below
            // read the new BrainView.
            this.ClearContent();
            this.HeaderView = null;
            this.ShowBrain(favorite, null, openSearch);
            this.UpdateTabLabel();
            this.UpdateBrainStatus(favorite);
            // The `as` cast passes null when the parent window is not of that type.
            ___x_x__x_x_xxxx___x_xx_.__xx____xxxx__x_xx__xx_(this.ParentWindow as ___xx____xxxxxx_xx_x__x);
        }

        /// <summary>
        /// Remplace la brain en cours d'edition
        /// </summary>
        /// <param name="brainId">Brain a éditer</param>
        public void ReplaceBrain(System.Guid brainId)
        {
            // Works only in header mode and does nothing once a brain view exists. It expects
            // HeaderView to have been built by ShowHeader, because it is used without a null
            // check.
            if (this.BrainView != null)
            {
                return;
            }

            this.BrainId = brainId;
            ___xx____xxxxxx_xx_x__x._x__xxxx_x_x_x_____x_xx_(this.BrainId);
            this.HeaderView._xx_x___x__xx_____xx_x__(true);
        }

        /// <summary>
        /// Affiche l'entete de l'onglet
        /// </summary>
        /// <param name="startBrainId">Brain de départ</param>
        /// <param name="openSearch">Indication de l'ouverture du menu de recherche</param>
        public void ShowHeader(System.Guid startBrainId, bool openSearch = false)
        {
            // Returning to the header marks the tab as not started, so IsStarted is false until
            // ShowBrain or ShowOldBrain runs.
            this.notStarted = true;
            this.BrainId = startBrainId;
            ___xx____xxxxxx_xx_x__x._x__xxxx_x_x_x_____x_xx_(this.BrainId);

            // Removes and disposes whatever is currently shown before the header is attached.
            this.ClearContent();

            // The selection handler is attached only when the header is first created, so repeated
            // ShowHeader calls do not stack handlers.
            if (this.HeaderView == null)
            {
                this.HeaderView = new _____xx_x__x_x__xx_x__xx(this);
                this.HeaderView._x_x_x_x__x_x_xxxxxx_ = (WelreLio.____xx_x_xxxxx_xxxxx___._x__xx_xxx_xxxxxx__xx_ selected) =>
                {
                    // Commande -> shift-lien ou maj-f11
                    if (selected._x_x______x___xx_____x == WelreLio.____xx_x_xxxxx_xxxxx___._x___x_____x___xx_xx__.F11 &&
                        ___xx__x_x__x_______x.____xx_xxxx__xxx____x_x._xx__xx_x__xxx_xxxx_x_x_(selected))
                    {
                        // For an F11 selection that passes the check, only a notification built
                        // from two localized texts is shown, and the handler returns before any
                        // command runs.
                        ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "Où\tl__\u00ADZL"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("øÙ°¹°¿ºÈ¯\u0086\u009AjdXk]CDZ\\\u0010,$%7\0\u001A\u0016\u001E", "p¼!g\u0083"), 1, false));
                        return;
                    }

                    // The selection is held in this static field only while the command below
                    // executes, and it is reset to null once the command has run.
                    __xx__x_xx_x_x____xx_x.__x__xx_xx_xxx__xxx____ = selected;

                    // Commande -> o : ouverture en double
                    if(Keyboard.CurrentModifiers.HasFlag(WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? ModifierKeys.Command : ModifierKeys.Control))
                    {
                        // ClientInfo chooses whether Command or Control is the tested modifier.
                        // When that modifier is held, this command type is executed, and otherwise
                        // the one in the else branch runs, both with the same argument.
                        ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xxxx_xx_xxxx___xx__x_x>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
                    }
                    else
                    {
                        // Default path when the platform modifier is not held.
                        ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._xx__x_x_xx__x_x___x_>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
                    }

                    __xx__x_xx_x_x____xx_x.__x__xx_xx_xxx__xxx____ = null;
                };
            }

            // The header receives the search flag again on each call, even when it is reused.
            this.HeaderView._xx_x___x__xx_____xx_x__(openSearch);
            this.Content = this.HeaderView;
            this.UndoCountReset = true;
            // Called after Content already points at the header, so the brain views released here
            // are no longer displayed.
            this.ReleaseViews();

            // Runs on the UI thread and resets the parent tab label to a localized text. The cast
            // throws if Parent is not that container type.
            Application.Invoke(new System.Action(() =>
            {
                ((__x_x__xxx_xx_____xxx_)this.Parent)._xx__x_xxxxxxxxx__x__.__x_______xx___x_xxx_x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("KbvwK`ZI5f\r$<\r\u0005\u0001", "ýÒÌk\u008D"), 0, false);
            }),true);

            // Met à jours l'humeur de la brain
            this.UpdateBrainStatus(null);
        }

        /// <summary>
        /// Redonne le focus à l'onglet.
        /// </summary>
        public void RestoreFocus()
        {
            // Focus goes to the live brain view first, and to the header only when no brain view
            // exists.
            if (this.BrainView != null)
            {
                this.BrainView.__x_x___x_x_x___x___xxxx._x_xx_xxxxx__x_____xxx_x();
                return;
            }
            if (this.HeaderView != null)
            {
                this.HeaderView._xx_x___x___x_xxx__xx_._x_xx_xxxxx__x_____xxx_x();
            }
        }

        /// <summary>
        /// Affiche une ancienne brain
        /// </summary>
        /// <param name="brainId">Brain à affiche</param>
        public void ShowOldBrain(System.Guid brainId)
        {
            // Unlike ShowHeader, this does not call ClearContent or ReleaseViews and simply
            // replaces Content.
            this.notStarted = false;
            this.BrainId = brainId;
            this.OldBrainView = new ____x__xx_x_______xxxx_x(brainId);
            this.Content = this.OldBrainView;
            this.UndoCountReset = true;
            // With updateTitle false, statistics are requested without callbacks, so no banner
            // progress is shown for an old brain.
            this.UpdateStatistics(this.OldBrainView._xx_x__x_________xxx._x___x_xxx_____x________._x_xx__xx___x_x_xx___xxx, false);
        }

        /// <summary>
        /// Affiche une nouvelle brain
        /// </summary>
        /// <param name="brain">Brain à afficher</param>
        /// <param name="sourceOperation">Brain avec laquelle on vient d'être opéré</param>
        /// <param name="openSearch">Indication de l'ouverture du menu de recherche</param>
        public void ShowBrain(WelreLio.____xx_x_xxxxx_xxxxx___._x__xx_xxx_xxxxxx__xx_ brain, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x___xx_xx___x_xx_xx_x sourceOperation = null, bool openSearch = false)
        {
            this.notStarted = false;

            __x_x___xx_xxxx__xx_x_.__x___x_xx___x______x_x_ layout;
            // A zero width or height means the widget has no size yet, and the second layout is
            // used as a default.
            if (this.Size.Width == 0 || this.Size.Height == 0)
            {
                layout = __x_x___xx_xxxx__xx_x_.__x___x_xx___x______x_x_.__xx__x_x_x_x_x___xx__;
            }
            else
            {
                // Wide areas get the first layout. At 1000x700, 800 > 700 picks it, while at
                // 800x700, 640 < 700 picks the second.
                layout = (this.Size.Width * 0.8 > this.Size.Height) ? __x_x___xx_xxxx__xx_x_.__x___x_xx___x______x_x_.____xx_x__x_x_x_x__xx__ : __x_x___xx_xxxx__xx_x_.__x___x_xx___x______x_x_.__xx__x_x_x_x_x___xx__;
            }

            // Only the call is needed here, because the resulting count is discarded.
            _ = ___xx____xxxxxx_xx_x__x._x__xxx____x_x_____x__x(brain.__x_x__x_xx____x_x__x_xx).Count;
            this.BrainView = new __xxx_xxxx_x_x__x__x_x_x(brain, this.BrainId, sourceOperation, layout);
            this.BrainView.__x_x_xx__xx____x_xx_xxx._xxx_______xx_x_xxx_xxx_ = this.UpdateTabName;
            // The brain view's data object reports name and mood changes through these two
            // callbacks, so they are set before the view is shown.
            this.BrainView.__x_x_xx__xx____x_xx_xxx.__xx___xx___x__x__xx_x = this.UpdateBrainStatus;
            this.Content = this.BrainView;
            // The search flag is applied only after the view has become the tab's Content.
            this.BrainView.____x_xxxxx______xx____x(openSearch);

            if (___xx__x_x__x_______x.__x__xx_x_x_x_xxxxx___.__x_xxxx_xxxx__xxx__x__<WelreLio.____xx_x_xxxxx_xxxxx___._xx__xx__x_x_xx_xx_x__>().__x__x_____xxxxx___x_xx_(this.BrainId))
            {
                // The flag is set only when the generic check on BrainId is true, and it is never
                // cleared here.
                this.BrainView.__xxx_xxxxxx____xxxxxx_x = true;
            }

            this.UndoCountReset = true;

            // Statistics run with title updates for live brains, unlike ShowOldBrain.
            this.UpdateStatistics(brain, true);
        }

        /// <summary>
        /// Mettre a jour les statistiques
        /// </summary>
        /// <param name="brain">Brain à afficher</param>
        /// <param name="updateTitle">Indication de modification du titre dans le bandeau supérieur qui doit s'éffacer à la sélection d'une nouvelle brain</param>
        private void UpdateStatistics(WelreLio.____xx_x_xxxxx_xxxxx___._x__xx_xxx_xxxxxx__xx_ brain, bool updateTitle)
        {
            // Both ids are read first, because the request and every notification below are keyed
            // by them.
            System.Guid brainGuid = brain._xxx_x_xxx_xxxxx;
            System.Guid rootGuid = brain.__x_x__x_xx____x_x__x_xx;
            if (!updateTitle)
            {
                // Passing four null callbacks asks for statistics without any banner updates.
                ___xx__x_x__x_______x._xx_____x_____xx_xx_xx.__x_x_x__x_xxx_xx___xxx(brainGuid, rootGuid, null, null, null, null);
            }
            else
            {
                // estimation du rayon
                long estimatedCount = WelreLio._xxx_x_x_x_xx___xx___xx._x_x_x__xxxx__xxx__x__xx._xx____x_x__xxxxxxx__x(brain);

                // Read once, so the error callback's banner uses the name as it was when the
                // request started.
                string brainName = brain.__x_x_xx__x_xxx_x____xx_;
                var notifier = ___xx__x_x__x_______x.__x____xx___xxxx__x___xx;

                // One statistics object is created and shared by the callbacks below, which change
                // its state and progress and send it again.
                WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx statistics = WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx.__xx_xxxx_x_x__xxx_x__x(string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "(K\u0012J¯]Ü\u009C^\u009Cåeù"), 0, false), brainName), rootGuid, brainGuid, WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Stats, WelreLio._xxxxxx___xxx____xx_x__x.___xxxx_xxx__x_xxx_x_xx.Recursive);

                // Four callbacks in order: completion, first count report, progress report, and
                // error.
                ___xx__x_x__x_______x._xx_____x_____xx_xx_xx.__x_x_x__x_xxx_xx___xxx(brainGuid, rootGuid, 
                    delegate (System.Guid id)
                    {
                        // On completion the shared statistics object is sent as it is.
                        notifier.__x__xx___xx______xx_x(statistics);
                    },
                    delegate (System.Guid id, int firstCount, int secondCount, int thirdCount)
                    {
                        // This count report marks the shared object as updating and also sends a
                        // separate small banner with the three counts.
                        statistics._x_x___xx_x_x________xx = WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Updating;
                        notifier.__x__xx___xx______xx_x(statistics);
                        string a = string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("\u0093ª¾\u008F\u0083§\u009EbxrpzT\u0003vI# >\u001E0\u0001\t\u000B(äûúúé", ""), 0, false), firstCount, secondCount, thirdCount);
                        ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx.__xx_xxxx_x_x__xxx_x__x(a, rootGuid, brainGuid, WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Small, WelreLio._xxxxxx___xxx____xx_x__x.___xxxx_xxx__x_xxx_x_xx.Stats));
                    },
                    delegate (System.Guid id, int firstCount, int secondCount, int thirdCount)
                    {
                        // Progress is the summed counts as a percentage of the estimate. For
                        // example, 30 + 10 + 10 against an estimate of 200 gives 25.0. An estimate
                        // of zero with a non-zero sum gives infinity, which the Min below caps.
                        double a = ((firstCount + secondCount + thirdCount) * 100.0) / estimatedCount;
                        s_Logger._xxxxx_xxxx___x__xxx__(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("ÔÊÏ×Áà·¼º»\u0091\u008F\u0082\u008B:'Lg}JD\u0011", "\u0013\u0008®ÓXñ¿X") + rootGuid.ToString() + Decode("£´", "") + firstCount.ToString() + Decode("*eppSJ\\O1ep", "+°=ð\u0015\u0081*") + secondCount.ToString() + Decode("ºÍÁÁÝÎèë", "_¬Û²,") + thirdCount.ToString() + Decode("+smTFM]Q-/?,,HM\\", "Ò§\u009Có") + a.ToString("N2") + Decode("05", "")), 186);

                        // Capped at 99 and truncated by the int cast, so 25.7 is reported as 25.
                        statistics.__xxxx_x_x___xxxx_xxx_ = (int)System.Math.Min(a, 99);
                        ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(statistics);
                    },
                    delegate (System.Guid id, string error)
                    {
                        // An error also marks the shared object as updating, logs the message, and
                        // shows a small banner that names the brain.
                        statistics._x_x___xx_x_x________xx = WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Updating;
                        notifier.__x__xx___xx______xx_x(statistics);

                        s_Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("C)`eqG@VWa',5(\u0016\u0019\u0017\u001D\u00A0æàñ¼×ÂÔ\u0098Ö¨©±£Â\u0084\u0091\u008EÞhb`;JHFR\u001E&#>*\r\r\u001B\u0013\u0019ª«×áÃÂÞÁÕ¬¤ëø", "?L\u008Cé«þï\u001C") + error + Decode("1", "")), 192);

                        string a = string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "]\u0086Å\u0007ÌÍ#"), 0, false), brainName);

                        ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx.__xx_xxxx_x_x__xxx_x__x(a, rootGuid, brainGuid, WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Small, WelreLio._xxxxxx___xxx____xx_x__x.___xxxx_xxx__x_xxx_x_xx.Stats));
                    });
            }

            // The null-conditional call skips this step when that static member is null.
            ___xx__x_x__x_______x._x__x___xx_xxxxx__x___xx?.___x_x___xx_x______xx_(brain);
        }

        /// <summary>
        /// Met à jour le libellé de l'onglet
        /// </summary>
        public void UpdateTabLabel()
        {
            // There is no label to build unless a live brain is shown.
            if (this.BrainView == null)
            {
                return;
            }

            WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brainView = this.BrainView.__x_x_xx__xx____x_xx_xxx;
            _xx_xxxxxxxx__xx__xx____ tabLabel = ((__x_x__xxx_xx_____xxx_)this.Parent)._xx__x_xxxxxxxxx__x__;

            string label = brainView._xxxxxx_x__xxxxxxxx_xxx_.__x_x_xx__x_xxx_x____xx_;
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx brainInfo = brainView.___xx_xxxxxxxx_xx__x__;

            // When this static flag is set, the label is the info field alone and the full brain
            // name goes in the tooltip. Otherwise the info field is appended to the name after a
            // short separator.
            if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.________x_xx____x_xx___x)
            {
                label = brainInfo.___x__xx____xxxxx_xxxx;
                tabLabel.TooltipText = brainView._xxxxxx_x__xxxxxxxx_xxx_.__x_x_xx__x_xxx_x____xx_;
            }
            else
            {
                label += Decode("Ø", "ïöÞ\r;\u0005") + brainInfo.___x__xx____xxxxx_xxxx;
            }

            tabLabel.__x_______xx___x_xxx_x = label;
        }

        /// <summary>
        /// Mets à jour le bandeau supérieur
        /// </summary>
        /// <param name="label">label à afficher</param>
        private void UpdateTabName(string label)
        {
            // The name is stored and the label rebuilt on the UI thread, because this callback
            // comes from the brain view's data object.
            Application.Invoke(new System.Action(() =>
            {
                ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)this.BrainView.__x_x_xx__xx____x_xx_xxx)._xxxxxx_x__xxxxxxxx_xxx_.__x_x_xx__x_xxx_x____xx_ = label;
                UpdateTabLabel();
            }),true);
            _xxx_xx__x__xxxxx_xx__._x___xx___x_x_____x_xxxx();
        }

        /// <summary>
        /// Met à jours l'humeur de la brain
        /// </summary>
        /// <param name="brain">Humeur</param>
        private void UpdateBrainStatus(WelreLio.____xx_x_xxxxx_xxxxx___._x__xx_xxx_xxxxxx__xx_ brain)
        {
            // ShowHeader passes null through here to clear the mood shown on the tab label.
            Application.Invoke(new System.Action(() =>
            {
                ((__x_x__xxx_xx_____xxx_)this.Parent)._xx__x_xxxxxxxxx__x__.___xxxxx_x__xxxxxx___ = brain;
            }), true);
        }

        /// <summary>
        /// Mise à jour complète du binding
        /// </summary>
        public void ReleaseViews()
        {
            // Détruit le binding
            if (this.BrainView != null)
            {
                // Each view is unbound first, then released, then its property is set to null, so
                // later calls skip views already released.
                ___xx__x_x__x_______x._x__x___xx_xxxxx__x___xx?.___xxxxxx_x___xxx__x_xx_(this.BrainView.__x_x_xx__xx____x_xx_xxx._xxxxxx_x__xxxxxxxx_xxx_);
                this.BrainView._______xx___________xxx();
                this.BrainView = null;
            }

            if (this.OldBrainView != null)
            {
                ___xx__x_x__x_______x._x__x___xx_xxxxx__x___xx?.___xxxxxx_x___xxx__x_xx_(this.OldBrainView._xx_x__x_________xxx._x___x_xxx_____x________._x_xx__xx___x_x_xx___xxx);
                this.OldBrainView._x__x_xx_xx_x_x___xx_xxx();
                this.OldBrainView = null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether le widget a été démarré
        /// </summary>
        public bool IsStarted
        {
            get
            {
                // Reports the opposite of notStarted, which is cleared only by ShowBrain and
                // ShowOldBrain.
                return !this.notStarted;
            }
        }

        /// <summary>
        /// Shared logger used by the progress and error statistics callbacks. Its name is built
        /// with Decode when the type is initialised.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger s_Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("$\u001F\u001BÇþòóÏ\u0086ëÓÎ¯¿½©Î¥\u009C\u0094\u0095j_s{cH@AY->", ""));
    }
}
