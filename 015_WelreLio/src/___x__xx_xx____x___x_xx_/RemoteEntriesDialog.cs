/*
 * Lists entries fetched from a remote service chosen by the Guid passed to the constructor, and
 * lets the user remove one or use the open button. Loading and removal run on the thread pool.
 * Their continuations run on the synchronization context current when each task is started, so
 * list and label updates happen there. A faulted load is only logged, and a removal reloads only
 * if it did not fault.
 */
using System;
using System.Threading.Tasks;
using WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class RemoteEntriesDialog:__x_xxx__x_x__x____x_
{
    readonly static ILogger Log=_xx___x_xx__x___x_x_x_x.GetLogger(DecodeString("ÏÊÌòÅß¬¢ý\u009E\u0084\u009B\u0084\u0082\u0092u\"^{OIHSx<?7+\u000E\u0006\u00024\u001FàåäöëÕéÝÚ®¦·","\u0088/öìo(,"));
    /// <summary>
    /// Resolved once from the constructor's id and used by load, remove and open.
    /// </summary>
    readonly __x_xxxxxxx___xxx__xx__x remoteService;
    Button removeButton;
    DataField<String> textField=new();
    DataField<Guid> idField=new();
    ListView entryList;
    ListStore entryStore;
    Label infoLabel;
    Guid targetId;
    public RemoteEntriesDialog(Guid id)
    {
        targetId=id;
        // The service is obtained before LoadEntries, and BuildUi runs first so the first load
        // fills controls that already exist.
        remoteService=_xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._x_x____x_x_x_xx______xx(id);
        BuildUi();
        LoadEntries();
    }
    void BuildUi()
    {
        Title=global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u008D¹¶²\u008A\u008BÝ·cgqp{`TG_3&.:\u001C\u0007\u0008\u001D\u000Cîóý»ÈÊÞÝÝ","MKêF\u0082\u0092r·qJ]\u000Eµ"),0,false);
        Padding=0;
        VBox outer=new();
        Content=outer;
        VBox inner=new();
        inner.Margin=15;
        outer.PackStart(inner);
        infoLabel=new ___xx__x_xx__xxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("&\0\u0011\u001B\u0011â¢ÞûÏÉÈÓø¼¿·«\u008E\u0086\u0082´\u009FgdgwTT\0yS\".868","9+\u001Cá£Ø"),0,false));
        infoLabel.Wrap=WrapMode.Word;
        inner.PackStart(infoLabel);
        entryList=new ListView();
        entryList.WidthRequest=250;
        entryList.HeightRequest=80;
        entryStore=new ListStore(textField,idField);
        entryList.DataSource=entryStore;
        entryList.Columns.Add(DecodeString("2âçô",""), textField);
        entryList.HeadersVisible=false;
        // The lambda reads removeButton, which is assigned later in BuildUi; this works because
        // the handler only runs after BuildUi finishes. A SelectedRow of -1 disables remove.
        entryList.SelectionChanged+=(sender, e)=>{removeButton.Sensitive=entryList.SelectedRow!=-1;};
        inner.PackStart(entryList,true);
        HBox buttons=new();
        Button openButton=new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\n<=\u000F\u0005\u0016V2çãõüÇìÈÃÛ·¢²¶\u00A0\u008B\u008C\u0099\u0088kx`4bGAXX'?\u00156\u000F\0\u0002\u0010=àéþíñÒ",""),0,false));
        buttons.PackStart(openButton);
        openButton.Clicked+=(OnOpenClicked);
        removeButton=new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¤\u008E\u008F\u0099\u0093c%_xNFIPy;>4*1\u0007\u00015\u0018áæåùêÖ\u0082÷Ó²«\u00A0¸³\u0081\u0088\u0086¸bk`csP","®x«\u000E"),0,false));
        buttons.PackStart(removeButton);
        removeButton.Sensitive=false;
        removeButton.Clicked+=(OnRemoveClicked);
        inner.PackStart(buttons);
    }
    void OnRemoveClicked(Object sender, EventArgs e)
    {
        // The id is read before Task.Run so the background work never touches the list store.
        Guid entryId=entryStore.GetValue(entryList.SelectedRow,idField);
        // Reload runs on the captured context and only when removal did not fault; the chained
        // task goes to EnableExceptionLogging.
        _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(Task.Run(()=>{remoteService.__xxx__x_x__x__xxxx_xx__(entryId);}).ContinueWith(removeTask=>{if(!removeTask.IsFaulted)
            {
                LoadEntries();
            };
        },TaskScheduler.FromCurrentSynchronizationContext()));
    }
    void LoadEntries()
    {
        // FromCurrentSynchronizationContext needs a current context, so LoadEntries has to be
        // called from the UI thread; only Data of the response reaches the continuation.
        Task.Run(()=>{return remoteService._x______xxxx__xxx____x__().Data;
        }).ContinueWith(loadTask=>{if(loadTask.IsFaulted)
            {
                // The store is not cleared on failure, so rows from the last successful load stay
                // visible.
                Log._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(loadTask.Exception.ToString(), Array.Empty<object>()), 98);
            }
            else
            {
                // Clearing happens before the null check, so a null result empties the list and
                // sets a different label text from a non-null one.
                entryStore.Clear();
                __xx___x_x_xx_xxx_______.__xx_x____xx___x______ result=loadTask.Result;
                if(result!=null)
                {
                    foreach(__xx___x_x_xx_xxx_______.__xx_x____xx___x______._xx_xxx___xxx_xx_x___xxx entry in result._x__x_xxx__x__x_xx_xx_x_)
                    {
                        Int32 row=entryStore.AddRow();
                        // The visible text joins two entry fields with a separator, while idField
                        // keeps the id that removal reads.
                        entryStore.SetValue(row,textField,$"{entry.__x_xx__x_x__x_xxxx___x_}"+DecodeString("}n","¼\u0082[¬O`\u009D`ô")+entry._____xxx__x_xxx_x_xxx_x);
                        entryStore.SetValue(row,idField,entry.___x_x_____x___x_x___x_x);
                    }
                    infoLabel.Text=global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("","\u0017Û\t\u0004ë¬Iõ\u0012eÂïà"),0,false);
                    return;
                }
                infoLabel.Text=global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("","Ù\u00AD\u001BÓo]ÓÅ$#\u0089"),0,false);
            };
        },TaskScheduler.FromCurrentSynchronizationContext());
    }
    void OnOpenClicked(Object sender, EventArgs e)
    {
        // Takes the string of the service's Web value, swaps one substring for another and passes
        // it with true to a static helper before closing.
        _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(remoteService.__x__xxxx__x____x_xxxxx_(__xx___x_x_xx_xxx_______.___x_x_x__x__x_x___.Web).String.Replace(DecodeString("Å",""),DecodeString("zT]","ü>®uí\u0004byP\u0019\u009Aú|")),true);
        Close();
    }
    /// <summary>
    /// Same XOR routine as in EntryListDialog: (seed + 7·index) mod 255 per character.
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
