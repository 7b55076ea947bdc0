/*
 * Builds a vertical list of tag rows that the user can mark as preferred, avoided or neither. The
 * panel constructor fetches the tag data and may add a notice row when there are more tags than a
 * fixed limit. It then adds a row for untagged items and walks the tag tree depth first through
 * FillTagsList, adding one indented TagRow per node until the limit is reached. A click cycles a
 * row's state and raises StateChanged, which the panel forwards to a shared callback. Choosing
 * Prefer on the untagged row clears every tag row, and preferring any tag row clears the untagged
 * row.
 */
using System;
using System.Collections.Generic;
using Xwt;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_{
 public partial class _x____x__x____x_xx_xx_x_:Xwt.VBox{
  private partial class _xxx__xx___xxxxx_x____xx:___x_x_xx_x____x_x____{
  /// <summary>
  /// When the data reports zero items, only one coloured label is packed, and no rows or handlers
  /// are created.
  /// </summary>
  public _xxx__xx___xxxxx_x____xx(Xwt.Widget comeFromWidget,List<Guid>tagsToPrefer,List<Guid>tagsToAvoid):base(comeFromWidget,true)
  {
   TagRow newone;
   List<TagRow> mls;
   var datas=((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)_x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____).___x_xx_x___x_xx___x___x();
   if(datas._x_xx_x___x__x____xx___x>0){
    // The notice row is disabled so it takes no clicks. Its text formats the limit and the actual
    // count, and the list below still stops at the limit.
    if(datas._x_xx_x___x__x____xx___x>_x____x__x____x_xx_xx_x_._xx_xx_xxxx____xxxxx__x){
    string tx=string.Format(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("´d{|wzA\u0005vP37\"4%\n\u0004\u00165\u001EþÌùô×ÇÄøØ\u0091\u00AD´©", "Â>E³\u0092Èî±KX\u009F¬"),0,false),_x____x__x____x_xx_xx_x_._xx_xx_xxxx____xxxxx__x,datas._x_xx_x___x__x____xx___x);
    var mm=new TagRow(new WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x(),TagRow.SelectState.None,0,tx);
    mm.Sensitive=false;
    mm.BackgroundColor=__xxxxx_xxxx_xx_x___xx_._x_xx__x____xxx_xxxx___;
    ____xx___x_xx_____x_xx.PackStart(mm);
    }
    // mls holds only the tag rows and not the untagged row, so its count is what FillTagsList
    // compares with the limit.
    mls=new List<TagRow>();
    // A Guid found in both lists starts as Prefer, because the prefer list is checked first.
    if(tagsToPrefer.Contains(WelreLio._xx_xx_x___xxx_x_xx__.__xx_x_x_x_xx_____x__xx._x__x___xx__x_x_x__x___x)){
    newone=new TagRow(null,TagRow.SelectState.Prefer,0,null);
    }else if(tagsToAvoid.Contains(WelreLio._xx_xx_x___xxx_x_xx__.__xx_x_x_x_xx_____x__xx._x__x___xx__x_x_x__x___x)){
    newone=new TagRow(null,TagRow.SelectState.Avoid,0,null);
    }else{
    newone=new TagRow(null,TagRow.SelectState.None,0,null);
    }
    ____xx___x_xx_____x_xx.PackStart(newone);
    // Resetting the tag rows raises their events with false. Those rows are then None, so their
    // handlers don't reset this row again and no loop arises.
    newone.StateChanged+=delegate(bool obe){
    if(newone.Status==TagRow.SelectState.Prefer){
    foreach(TagRow tt in mls){
    tt.Reset();
    }
    }
    _____x_xxx__x__x_x_x_xx_.Invoke(newone,mls,obe);
    };
    FillTagsList(datas._x__x_xx___xx___xx____x_.__xxxxx_xxxxxx_x_xx__xx_,0,tagsToPrefer,tagsToAvoid,mls,newone);
   return;
   }
   ____xx___x_xx_____x_xx.PackStart(new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("p\u00f3:<Z/P5A\u001a\u008e\u00de@DZ\u0088i;#Dv",""),0,false)){TextColor=__xxxxx_xxxx_xx_x___xx_.______x_x_xx_x_x______x_});
  }
  private void FillTagsList(List<WelreLio._xx_xx__xx__xxxxx_x_xx__._x_x____xx_x_xx_x__xxx__<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>> nodes,int level,List<Guid> tagsToPrefer,List<Guid> tagsToAvoid,List<TagRow> mls,TagRow untagged){
   foreach(var node in nodes){
    TagRow dox;
    // This return leaves only the current level, but each enclosing level runs the same check on
    // its next node and returns as well. With a limit of 3 and a parent with three children, the
    // parent and two children are added.
    if(mls.Count>=_x____x__x____x_xx_xx_x_._xx_xx_xxxx____xxxxx__x){
    return;
    }
    var tag=node._xxx___x_x_xxxxx_x_xx__x;
    if(tagsToPrefer.Contains(tag.Id)){
    dox=new TagRow(tag,TagRow.SelectState.Prefer,level,null);
    }else if(tagsToAvoid.Contains(tag.Id)){
    dox=new TagRow(tag,TagRow.SelectState.Avoid,level,null);
    }else{
    dox=new TagRow(tag,TagRow.SelectState.None,level,null);
    }
    ____xx___x_xx_____x_xx.PackStart(dox);
    mls.Add(dox);
    dox.StateChanged+=delegate(bool obe){
    if(dox.Status==TagRow.SelectState.Prefer){
    untagged.Reset();
    }
    _____x_xxx__x__x_x_x_xx_.Invoke(dox,mls,obe);
    };
    // Children get level+1, which TagRow turns into 16 more pixels of left margin.
    FillTagsList(node.__xxxxx_xxxxxx_x_xx__xx_,level+1,tagsToPrefer,tagsToAvoid,mls,untagged);
   }
  }
  /// <summary>
  /// Adds the first four key characters into a seed, so the key needs at least four characters.
  /// Each character is then XORed with (seed+7*i)%255, since % binds tighter than ^. With a seed of
  /// 300, the character at index 2 gets the mask (300+14)%255 = 59.
  /// </summary>
  private static string Decode(string text,string key){
   char seed=(char)(key[0]+key[1]+key[2]+key[3]);
   char[] chars=text.ToCharArray();
   for(int i=0;i<chars.Length;i++){
    chars[i]=(char)(chars[i]^(seed+i*7)%255);
   }
   return new string(chars);
  }
  /// <summary>
  /// The bool is true for a user click and false when Reset cleared the row.
  /// </summary>
  public delegate void SelectTag(TagRow row,List<TagRow> rows,bool selected);
  }
  /// <summary>
  /// Status decides the mark shown in the narrow label, and StateChanged reports each click or
  /// reset to the code that built the row.
  /// </summary>
  private class TagRow : HBox{
   public StateChange StateChanged;
   public SelectState Status {get;private set;

}
   public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x TagItem {get;set;

}
   Label markLabel=new _x_xx__xxx_x_____x_x_x__{WidthRequest=8};
   Label nameLabel=new _x_xx__xxx_x_____x_x_x__();
   public TagRow(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x iu,SelectState sst,int level,string text=null){
    markLabel.MarginLeft=6;
    markLabel.MarginRight=3;
    if(sst==SelectState.Prefer){
    markLabel.Text=Decode("\u0017","Á\u0098ýãd\u001Fß\u0005÷ïÍíü");
    }else if(sst==SelectState.Avoid){
    markLabel.Text=Decode("⊟","\"");
    // Avoid uses margins of 7 and 2 instead of 6 and 3, so the total space around the mark stays
    // 9.
    markLabel.MarginLeft=7;
    markLabel.MarginRight=2;
    }
    PackStart(markLabel);
    // With neither an item nor text, as for the untagged row, a localized default is shown.
    // Explicit text comes next, and the item's own property is used otherwise.
    if(iu==null&&text==null){
    nameLabel.Text=WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ÖîâöÒÓ\u0080àÒ·«¶¿º\u0082","þJ=ý\u0087Ì9\u007F*Þ\u00011,77\u00AD"),0,false);
    }else if(text!=null){
    nameLabel.Text=text;
    }else{
    nameLabel.Text=iu._xxxxxxxx___x__x__xx___;
    }
    nameLabel.MarginLeft=16*level;
    // The name label forwards clicks only under this flag, while the row's own ButtonPressed is
    // always hooked.
    if(WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___){
    nameLabel.ButtonPressed+=HandleClick;
    }
    PackStart(nameLabel);
    Status=sst;
    TagItem=iu;
    ButtonPressed+=HandleClick;
   }
   void HandleClick(object sender,ButtonEventArgs hie){
   hie.Handled=true;
    // Cycles None, Prefer, Avoid, None. A row without a TagItem skips Avoid and goes from Prefer
    // straight back to None.
    if(Status==SelectState.None){
    SetStatus(SelectState.Prefer);
    }else if(Status==SelectState.Prefer && TagItem!=null){
    SetStatus(SelectState.Avoid);
    }else{
    SetStatus(SelectState.None);
    }
    StateChanged.Invoke(true);
   }

   /// <summary>
   /// Updates the mark without raising StateChanged, so setting a state from code doesn't reach the
   /// panel callback.
   /// </summary>
   public void SetStatus(SelectState value){
    Status=value;
    markLabel.MarginLeft=6;
    markLabel.MarginRight=3;
    if(Status==SelectState.Prefer){
    markLabel.Text=Decode("§","\u0008W\u001B\u0012\u009CÊf©q÷®ÔíÒ");
    return ;
    }else if(Status==SelectState.Avoid){
    markLabel.Text=Decode("⋪","B'ï\u009Fã¦¼QÞ´");
    markLabel.MarginLeft=7;
    markLabel.MarginRight=2;
    return ;
    }
    markLabel.Text="";
   }
   /// <summary>
   /// Raises no event for a row that is already None. Otherwise it clears the mark and raises
   /// StateChanged with false.
   /// </summary>
   public void Reset(){
    if(Status==SelectState.None){
    return ;
    }
    Status=SelectState.None;
    markLabel.Text="";
    StateChanged.Invoke(false);
   }
   private static string Decode(string text,string key){
    char seed=(char)(key[0]+key[1]+key[2]+key[3]);
    char[] chars=text.ToCharArray();
    for(int i=0;i<chars.Length;i++){
     chars[i]=(char)(chars[i]^(seed+i*7)%255);
    }
    return new string(chars);
   }
   public  delegate void StateChange(bool state);

   public  enum SelectState{
    None=0,Prefer=1,Avoid=2
   };

  }
  private partial class _xx__x____x_x_x____x_x:___x_x_xx_x____x_x____ {
   public  SelectTime select_time;
   private Button bn;
   internal _xxx_xx_xxx_xx____xx_xx_ fromField;
   internal _xxx_xx_xxx_xx____xx_xx_ toField;
   internal WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xxxx_x___x_xxxxxx timeItem;
  } 
 }
}
