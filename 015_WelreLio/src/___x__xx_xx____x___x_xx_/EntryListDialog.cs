/*
 * Shows the entries returned by a static provider in a three-column list and lets the user add,
 * edit and delete them. Refresh rebuilds both the list store and the entriesById lookup from the
 * provider. Each row's hidden id column therefore leads back to its entry object. Add and edit go
 * through an editor dialog, and every confirmed change or delete is followed by Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class EntryListDialog:__x_xxx__x_x__x____x_
{
    /// <summary>
    /// The editor's run method returns a string, and only a match with this localized value counts
    /// as confirmation for add and edit.
    /// </summary>
    readonly static string OkResult=global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("WiW^^V\u0011\u0015,\">","Óp©'>¸\u0092d«é\u009C\u001BÉ"),0,false);
    ListView entryList;
    ListStore entryStore;
    Button editButton;
    Button deleteButton;
    DataField<Guid> idField=new();
    DataField<String> nameField=new();
    DataField<String> valueField=new();
    /// <summary>
    /// Filled alongside entryStore in Refresh, keyed by the id stored in idField, so handlers can
    /// turn a selected row back into its entry; duplicate ids from the provider would make Add
    /// throw.
    /// </summary>
    Dictionary<Guid,__xx_xxx_xxxx_xxx__xx___> entriesById=new();
    public EntryListDialog()
    {
        BuildUi();
        // Refresh must follow BuildUi because it writes into entryStore, which BuildUi creates.
        Refresh();
    }
    void BuildUi()
    {
        Title=global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("YMJ^V'i\u000342\u0002\r\u0014=\u0011âýûòÌÝÃ\u0099ê¬¸¿¿","69m@-à¨ö¦2ó"),0,false);
        Width=400;
        Height=220;
        VBox box=new();
        entryList=new();
        entryList.SelectionChanged+=OnSelectionChanged;
        entryStore=new(idField,nameField,valueField);
        entryList.DataSource=entryStore;
        entryList.Columns.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("DnoysD\u0004|YQ'*1\u001E\u000C\r\0\u0018\u0017ëøà´ïÉÂÓ","¨\u001A\u001Aÿj"),0,false), new TextCellView(nameField));
        entryList.Columns.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÉýúÎÆ×\u0099ó¤¢²½\u0084\u00AD\u0081\u0092\u008Dje}nR\u0006nRY6.!*","täü¹ÿ\u0096\u0090wugjmWes"),0,false), new TextCellView(valueField));
        box.PackStart(entryList,true);
        HBox buttons=new();
        Button addButton = new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÝÉÆÂÚÛí\u0087°¶¾\u0081\u0088±\u0095gz~qqR^\u001Az&-","ó_\u0004B±F"),0,false));
        addButton.Clicked+=(OnAddClicked);
        buttons.PackStart(addButton,true);
        editButton=new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("vP!+!2r.\u000B\u001F\u0019\u0018ãÈúÿÒÆÙÙÊ¶â\u0096¾\u0088\u009C","wiOf¡\u009E½×\u00AA"),0,false));
        editButton.Sensitive=false;
        editButton.Clicked+=(OnEditClicked);
        buttons.PackStart(editButton,true);
        deleteButton=new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("^HICYZj\u000637\u0001\0\u000B0\u0012çúþññÒÞ\u009Aé§¤¿¡»","øÄQ\u000B@\u0081b\u0093Q*"),0,false));
        deleteButton.Sensitive=false;
        deleteButton.Clicked+=(OnDeleteClicked);
        buttons.PackStart(deleteButton,true);
        box.PackStart(buttons);
        Content=box;
    }
    void Refresh()
    {
        entriesById.Clear();
        // Both are cleared first so a reload after add, edit or delete leaves no stale rows or
        // ids.
        entryStore.Clear();
        foreach(__xx_xxx_xxxx_xxx__xx___ entry in _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xxx__x_x____x_xx__x_x())
        {
            // The entry is cast to read its id, which serves as both the dictionary key and the
            // hidden column value.
            entriesById.Add(((__x____x___x____xxx__)entry).___x____xx_____x__xx_xxx,entry);
            Int32 row=entryStore.AddRow();
            entryStore.SetValue(row,idField,((__x____x___x____xxx__)entry).___x____xx_____x__xx_xxx);
            entryStore.SetValue(row,nameField,entry.__x_xx__x__x__x__xxxx___);
            entryStore.SetValue(row,valueField,entry._xxx__xx_____x__xx_x_x_x);
        }
    }
    void OnAddClicked(Object sender, EventArgs e)
    {
        _____x_x_______xxxxxx editor = new();
        if(editor.___xxxx_x____xxx____x___(this)==OkResult)
        {
            // The new entry is created from the editor's two values and only shows up once Refresh
            // reloads from the provider.
            _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__x_x_xxxx_x_xx_____x(editor._x___xx_x_____xxxx___xx,editor._x_xx_____xx__x_xxxx_x_);
            Refresh();
        }
    }
    void OnEditClicked(Object sender, EventArgs e)
    {
        // Needs a selected row; the button is only enabled when exactly one is selected.
        __xx_xxx_xxxx_xxx__xx___ entry=entriesById[entryStore.GetValue(entryList.SelectedRow,idField)];
        _____x_x_______xxxxxx editor=new();
        editor._x___xx_x_____xxxx___xx=entry.__x_xx__x__x__x__xxxx___;
        editor._x_xx_____xx__x_xxxx_x_=entry._xxx__xx_____x__xx_x_x_x;
        if(editor.___xxxx_x____xxx____x___(this)==OkResult)
        {
            // Values are copied onto the existing entry only after confirmation, so a declined
            // edit leaves the object unchanged.
            entry.__x_xx__x__x__x__xxxx___=editor._x___xx_x_____xxxx___xx;
            entry._xxx__xx_____x__xx_x_x_x=editor._x_xx_____xx__x_xxxx_x_;
            _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__x__x_xx___x__x_xxxxx_(entry);
            Refresh();
        }
    }
    void OnDeleteClicked(Object sender, EventArgs e)
    {
        if(MessageDialog.Confirm(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¶\u0090`d`q3iJ\\X'\"\u000B;8\u0013\u0005\u0018\u0016\u000Bõ£×ôÌÏÙÅÓ\u0081©¿¿\u0095\u008D¼\u0093\u0091`og\u007FEmARM+\"<-","ºÌ83±t"),0,false), Command.Ok))
        {
            __xx_xxx_xxxx_xxx__xx___ entry=entriesById[entryStore.GetValue(entryList.SelectedRow,idField)];
            // Deletion is by id and runs only when the confirmation returns true for Command.Ok.
            _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx__xx__xx_x__xxxx__x__(((__x____x___x____xxx__)entry).___x____xx_____x__xx_xxx);
            Refresh();
        }
    }
    void OnSelectionChanged(Object sender, EventArgs e)
    {
        if(entryList.SelectedRows.Count()==1)
        {
            editButton.Sensitive=true;
            __xx_xxx_xxxx_xxx__xx___ entry=entriesById[entryStore.GetValue(entryList.SelectedRow,idField)];
            // Delete stays disabled while this provider check returns true for the entry; edit is
            // enabled either way.
            Boolean inUse = _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._____x___xx_xxx__x__xx_x(entry);
            deleteButton.Sensitive=!inUse;
            return;
        }
        // Zero or several selected rows disable both buttons, since both handlers read a single
        // SelectedRow.
        editButton.Sensitive=false;
        deleteButton.Sensitive=false;
    }
    /// <summary>
    /// XORs each character with (seed + 7·index) mod 255, where seed is the sum of the key's first
    /// four character codes. For a seed of 300, index 0 uses 45 and index 1 uses 52. Applying it
    /// twice with the same key returns the input.
    /// </summary>
    static String DecodeString(String text, String key)
    {
        Char seed=(Char)((Int32)key[0]+(Int32)key[1]+(Int32)key[2]+(Int32)key[3]);
        Char[] chars=text.ToCharArray();
        for(Int32 index=0;index<chars.Length;index++)
        {
            chars[index]=(Char)(chars[index]^(seed+index*7)%255);
        }
        return new String(chars);
    }
}
