/*
 * Wraps a platform-created Ixlerio editor view inside an Xwt VBox and exposes its text,
 * placeholder, colors, font and line settings as properties that forward to the view's organizer,
 * document and theme. The constructor builds the view, applies defaults, read-only mode and the
 * style sheet, then subscribes handlers that re-raise the view's key, link and layout events and
 * the document's text-change event as this widget's own events. Dispose removes those handlers and
 * detaches the view. Text changes pass through the limit set by SetMaxLength before they are
 * re-raised, and context clicks on a misspelled word open a spelling menu.
 */
using System;
using System.Collections.Generic;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Views;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.DataExchange;

public class IxlerioWrapper : VBox
{
    /// <summary>
    /// The platform widget returned by CreateView; it is the only child packed into this box.
    /// </summary>
    private readonly Widget _widget;
    private readonly IIxlerioWrapperView _view;
    /// <summary>
    /// Fixed at construction; when true it also keeps spell checking off whatever the platform
    /// setting is.
    /// </summary>
    public readonly bool IsReadOnly;

    public event EventHandler<LinkClickedEventArgs> LinkClicked;
    public event EventHandler<IxlerioTextChangedEventArgs> TextChanged;
    public event EventHandler<KeyEventArgs> KeyPressed;

    /// <summary>
    /// Reads and writes the whole text of the document's root node.
    /// </summary>
    public string Text
    {
        get => Document.GetText(
            Document.Root);
        set => Document.SetText(
            Document.Root, value);
    }

    public void SelectAll() => Organizer
       .SelectAll(Document.Root);

    public string PlaceholderText
    {
        get => Document.GetPlaceholderText(
            Document.Root);
        set => Document.SetPlaceholderText(
            Document.Root, value);
    }

    public event EventHandler<IxlerioLayoutEventArgs> LayoutChanged;

    public IIxlerioWrapperView View => _view;
    /// <summary>
    /// Organizer and Document are re-read through _view on each access rather than cached here.
    /// </summary>
    public IIxlerioOrganizer Organizer => _view.Organizer;
    public IxlerioDocument Document => Organizer.Document;

    /// <summary>
    /// -1 means no length limit; any other value is enforced by OnDocumentTextChanged.
    /// </summary>
    private int _maxLength = -1;

    public IxlerioWrapper(
        IxlerioStyleSheet styleSheet,
        bool compact,
        bool readOnly,
        bool fixedScale)
    {
        IsReadOnly = readOnly;

        // The view is created first because every later step reaches the organizer and document
        // through _view.
        _widget = IxlerioPlatform.Instance.CreateView(
            compact
                ? IxlerioEditorMode.Compact
                : IxlerioEditorMode.Standard,
            false,
            out _view);

        // Runs before the read-only, style sheet and indent settings, so those later assignments
        // are made after the defaults.
        OrganizerDefaults.Apply(_view.Organizer);

        if (readOnly)
            _view.Organizer.MakeReadOnly();

        Document.StyleSheet = styleSheet;
        _view.Organizer.IndentWidth = 90;

        PackStart(_widget);

        // With fixedScale the view's Scale is pinned to 1; otherwise it keeps whatever the view
        // was created with.
        if (fixedScale)
            _view.Scale = 1;

        _view.LayoutChanged += OnViewLayoutChanged;
        Document.TextChanged += OnDocumentTextChanged;
        _view.LinkClicked += OnViewLinkClicked;
        _view.KeyDown += OnViewKeyDown;
        // Context clicks go straight to ShowContextMenu with the click coordinates and document
        // position.
        _view.ContextClickHandler = ShowContextMenu;

        // Runs last, after IsReadOnly is set, because its result depends on that field.
        UpdateSpellChecking();
    }

    /// <summary>
    /// Spell checking is on only when the editor is editable and the platform's CheckSpelling
    /// setting is true; calling this again re-reads that setting.
    /// </summary>
    public void UpdateSpellChecking()
    {
        _view.Organizer.SpellCheckEnabled =
            !IsReadOnly && IxlerioPlatform.Settings.CheckSpelling;
    }

    /// <summary>
    /// When conversion yields null, KeyPressed is not raised and e.Handled keeps its value;
    /// otherwise Handled set by a subscriber is copied back to the view's event.
    /// </summary>
    private void OnViewKeyDown(object sender, IxlerioKeyEventArgs e)
    {
        if (IxlerioPlatform.Instance.ToKeyEventArgs(e) is { } args)
        {
            KeyPressed?.Invoke(this, args);
            e.Handled = args.Handled;
        }
    }

    private void OnViewLinkClicked(object sender, IxlerioLinkClickedEventArgs e)
    {
        var args = new LinkClickedEventArgs(
            e.Link,
            e.Position,
            e.Modifiers);

        LinkClicked?.Invoke(this, args);

        // Copied back only after every LinkClicked subscriber has run, so the last value set wins.
        e.IsHandled = args.Handled;
    }

    private void OnViewLayoutChanged(object sender, IxlerioLayoutEventArgs e)
    {
        LayoutChanged?.Invoke(this, e);
    }

    public void SetFocus() => _view.Focus();

    /// <summary>
    /// Builds a spelling menu only when the word at position is misspelled, is not inside a field,
    /// is not on an attachment and the edit context is not locked; in every other case items stays
    /// null and is passed to ContextMenus.Show as is.
    /// </summary>
    public void ShowContextMenu(
        float x,
        float y,
        IxlerioPosition position)
    {
        List<MenuItem> items = null;

        // start and end bound the word and are captured by each suggestion's handler, so a click
        // replaces exactly that range.
        var word = Organizer
           .Document.GetWordAt(position, out var start, out var end);
        bool isInsideField = Organizer.Document.IsInsideField(position, position, true, false);
        var attachment = Organizer.GetAttachmentAt(position);

        if (!isInsideField &&
            attachment is null &&
            Organizer.IsMisspelled(word) &&
            !Organizer.EditContext.IsLocked)
        {
            var spellChecker = View.GetSpellChecker();
            List<string> suggestions = spellChecker.GetSuggestions(word);
            items = new();

            // With no suggestions a single disabled entry takes their place; the ignore and add
            // entries are appended in both cases.
            if (suggestions.Count > 0)
            {
                foreach (var suggestion in suggestions)
                {
                    MenuItem item = new(suggestion);
                    item.Clicked += (sender, e) =>
                    {
                        Organizer.ReplaceWord(
                            suggestion, start, end, out _, false);
                    };

                    items.Add(item);
                }
            }
            else
            {
                MenuItem item = new(Localization.Translator.Translate(
                    Decode(
                        "¥\u009D\u008Dd{JrtPD@\u0017\u00137+90\0\u0002\u0014\u001B\u0014¨ÃûÈ×Î×ÒÍ±¥¼´\u0092", "gÑ\u0015\u009Dä7Zi©;\u0097ýd'"
                    ), 0, false));
                item.Sensitive = false;

                items.Add(item);
            }

            MenuItem ignoreItem = new(Localization.Translator.Translate(
                    Decode(
                        "b\\N$;\n24\u0010\u0004\0WÓ÷ëùðÀÂÔÛÔè\u0084³µ\u008D\u009B\u0095¶\u0092j", "B\tEdRV"
                    ), 0, false));
            ignoreItem.Clicked += (sender, e) =>
            {
                spellChecker.Ignore(word);
                // Refresh is scoped to the clicked paragraph only, using the organizer's current
                // edit context.
                Organizer.Document
                   .Refresh(
                        position.Paragraph,
                        IxlerioRefreshScope.Paragraph,
                        Organizer.EditContext);
            };

            MenuItem addToDictionaryItem = new(Localization.Translator.Translate(
                Decode(
                    "\"\u001C\u000EäûÊòôÐÄÀ\u0097\u0093·«¹°\u0080\u0082\u0094\u009Bk)OqxwEuQ\\2$;5\u0003\u001B\t", "äÀçÞG\u001D²¼"), 0, false));
            addToDictionaryItem.Clicked += (sender, e) =>
            {
                spellChecker.AddToDictionary(word);
                Organizer.Document
                   .Refresh(
                        position.Paragraph,
                        IxlerioRefreshScope.Paragraph,
                        Organizer.EditContext);
            };

            items.Add(ignoreItem);
            items.Add(addToDictionaryItem);
        }

        ContextMenus.Show(
            this, x, y, items);
    }

    public Color TextColor
    {
        get => ColorConversion.ToXwt(
            Organizer.Theme.TextColor);
        set => Organizer.Theme.TextColor =
            ColorConversion.ToIxlerio(value);
    }

    /// <summary>
    /// Each character i is XORed with (seed + 7i) % 255, since % binds tighter than ^; the seed is
    /// the sum of the first four key characters, so key must have at least four or indexing throws,
    /// and later key characters are unused. Example: seed 100 at i = 2 gives mask 114.
    /// </summary>
    private static string Decode(
        string text,
        string key)
    {
        var seed = (char)(key[0] + key[1] +
                          key[2] + key[3]);
        var chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++) 
            chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);

        return new string(chars);
    }

    public Color BackgroundColor
    {
        get => ColorConversion.ToXwt(
            Organizer.Theme.BackgroundColor);
        set
        {
            Organizer.Theme.BackgroundColor =
                ColorConversion.ToIxlerio(value);
            Organizer.Theme.Apply();
        }
    }

    public Font Font
    {
        get => Font.FromName(Organizer.FontFamily)
           .WithSize(Organizer.FontSize);
        set
        {
            Organizer.FontFamily = value.Family;
            // Xwt font sizes are double; the cast to float can lose precision.
            Organizer.FontSize = (float)value.Size;
        }
    }

    public string FontFamily
    {
        get => Organizer.FontFamily;
        set => Organizer.FontFamily = value;
    }

    public float FontSize
    {
        get => Organizer.FontSize;
        set => Organizer.FontSize = value;
    }

    /// <summary>
    /// When a limit is set and the full text exceeds it, the excess is deleted starting at the
    /// position built from 0 and _maxLength; for example a limit of 10 with 14 characters deletes
    /// 4. TextChanged is then raised in every case with the original event args.
    /// </summary>
    private void OnDocumentTextChanged(object sender, IxlerioTextChangedEventArgs e)
    {
        if (_maxLength != -1)
        {
            var text = Text;

            if (text.Length > _maxLength)
            {
                Document.DeleteText(
                    new IxlerioPosition(0, _maxLength),
                    text.Length - _maxLength,
                    Organizer.EditContext, out _);
            }
        }

        TextChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Only the four event subscriptions made in the constructor are removed; the view is then
    /// detached before the base box is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (_view is not null)
        {
            _view.LayoutChanged -= OnViewLayoutChanged;
            Document.TextChanged -= OnDocumentTextChanged;
            _view.LinkClicked -= OnViewLinkClicked;
            _view.KeyDown -= OnViewKeyDown;

            _view.Detach();
        }

        base.Dispose(disposing);
    }

    public bool EditorHasFocus => View.HasFocus;

    /// <summary>
    /// Fewer than two paragraphs counts as single and more than two does not; with exactly two, the
    /// second must be empty or begin with character 0xF406. Example: paragraphs "abc" and "" give
    /// true.
    /// </summary>
    public bool HasSingleParagraph => Document.ParagraphCount switch
    {
        < 2 => true,
        > 2 => false,
        _ => Document.GetParagraphText(1).Length == 0 || Document.GetParagraphText(1)[0] == 0xF406
    };


    /// <summary>
    /// Takes effect on the next text change only; text already over the limit is not trimmed until
    /// then, and -1 removes the limit.
    /// </summary>
    public void SetMaxLength(
        int maxLength) =>
        _maxLength = maxLength;

    /// <summary>
    /// Forwards to the organizer; nothing is stored here.
    /// </summary>
    public bool IsSingleLine
    {
        get => _view.Organizer.IsSingleLine;
        set => _view.Organizer.IsSingleLine = value;
    }

    public bool WordWrap
    {
        get => _view.Organizer.WordWrap;
        set => _view.Organizer.WordWrap = value;
    }
}
