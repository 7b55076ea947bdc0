/*
 * Draws a timeline ruler for a zoomable scheduler view, as part of a partial controller class. The
 * day width chooses how tall each of the year, month, day and hour rows is, which labels and ticks
 * they get, and which label formats are used. The ruler sits at the top or bottom of the canvas.
 * Its bounds and the bounds of the current-time marker are stored in properties, and the visible
 * date range is stored in fields that bound every loop here.
 */
using System;
using RectangleF = CoreFx.System.Drawing.RectangleF;
namespace WelreLio.Views.Scheduler;
public partial class EventsLayerController : Stage.IStageController{
    private static string Unscramble(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

void DrawRuler(){
Canvas.FillColor=Stage.Colors.Default;
Canvas.StrokeColor=Stage.Colors.DefaultStroke;
Canvas.StrokeWidth=2f;
// The visible date range comes from the canvas's left and right x edges, so each row loop below
// covers only what is on screen.
_visibleStart=XToDate(0f);
_visibleEnd=XToDate(Canvas.Width);
// Each row height is computed from DayWidth with MathUtil.Interpolate. A row can end up zero high,
// and later steps check for that.
var yearHeight=(float)Stage.MathUtil.Interpolate(DayWidth-4d,12d,-12d,11d);
var monthHeight=(float)Stage.MathUtil.Interpolate(DayWidth-75d,12d,-12d,75d);
var dayHeight=(float)Stage.MathUtil.Interpolate(DayWidth-4d,0d,12d,11d);
var hourHeight=(float)Stage.MathUtil.Interpolate(DayWidth-75d,0d,12d,75d);
var rulerHeight=yearHeight+monthHeight+dayHeight+hourHeight;
float rulerTop;
if(RulerAtBottom){
rulerTop=Canvas.Height-rulerHeight-Style.BorderWidth;
}
else{
rulerTop=Style.BorderWidth;
}
// The ruler runs from rulerTop to the canvas bottom and leaves out the scroll bar's width.
var ruler=new RectangleF(0f,rulerTop,Canvas.Width-ScrollBarWidth,Canvas.Height-rulerTop);
RulerBounds=ruler;
var yearRow=ruler;
var monthRow=ruler;
var dayRow=ruler;
var hourRow=ruler;
var nowLine=new RectangleF(0f,0f,Canvas.Width,Canvas.Height);
// At the bottom, the rows are stacked from the ruler top in the order hour, day, month, year, and
// the now-line area ends at the hour row. At the top, the order is reversed and the now-line area
// starts below the hour row.
if(RulerAtBottom){
hourRow.Height=hourHeight;
dayRow.Y=hourRow.Bottom;
dayRow.Height=dayHeight;
monthRow.Y=dayRow.Bottom;
monthRow.Height=monthHeight;
yearRow.Y=monthRow.Bottom;
yearRow.Height=yearHeight;
nowLine.Height=hourRow.Top-nowLine.Top;
}
else{
yearRow.Height=yearHeight;
monthRow.Y=yearRow.Bottom;
monthRow.Height=monthHeight;
dayRow.Y=monthRow.Bottom;
dayRow.Height=dayHeight;
hourRow.Y=dayRow.Bottom;
hourRow.Height=hourHeight;
nowLine.Y=hourRow.Bottom;
nowLine.Height=nowLine.Bottom-hourRow.Bottom;
}
// The extent is 12 when NowLineExtent is 0 and the full height when it is 1. For example, a height
// of 412 with an extent of 0.5 gives 212.
var extent=(nowLine.Height-12f)*(float)NowLineExtent+12f;
if(RulerAtBottom){
// At the bottom, the shortened now-line area keeps its bottom edge at the hour row's top.
nowLine.Y=nowLine.Bottom-extent;
nowLine.Height=extent;
}
else{
nowLine.Height=extent;
}
NowLineBounds=nowLine;

Canvas.StrokeWidth=0f;
Canvas.FillColor=Palette.Background;
Canvas.DrawRect(ruler,0f,0f).InLayer(0);
Canvas.StrokeWidth=0.5f;
Canvas.StrokeColor=Palette.Border;
Canvas.FillColor=Stage.Colors.Default;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(ruler.Left,ruler.Y).LineTo(ruler.Left,ruler.Bottom).MoveTo(ruler.Right,ruler.Y).LineTo(ruler.Right,ruler.Bottom).Build()).InLayer(14);
if(Style.BorderWidth>0f){
Canvas.StrokeWidth=Style.BorderWidth;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(0f,rulerTop).LineTo(Canvas.Width,rulerTop).Build()).InLayer(6);
}

var yearFade=(float)Stage.MathUtil.Interpolate(DayWidth-5.8f,0d,1d,5d);
if(yearFade<1f){
var year=_visibleStart.Date;
Canvas.FillColor=Stage.Colors.WithAlpha((int)((1f-yearFade)*255f),Palette.YearText);
// This rewinds to January 1. For example, day-of-year 45 subtracts 44 days.
year+=TimeSpan.FromDays(-(year.DayOfYear-1));
while(year<_visibleEnd){
var x=DateToX(year);
var nextYear=new DateTime(year.Year,12,31)+TimeSpan.FromDays(1d);
var nextX=DateToX(nextYear);
// The label range is clamped 2 pixels inside the canvas, so a year that is only partly visible
// keeps its label on screen.
var from=Math.Max(x+2f,2f);
var to=Math.Min(nextX-2f,Canvas.Width-2f);
var center=Stage.Geometry.Center(yearRow);
if(Options.AlignLabelsLeft){
DrawText(year.Year.ToString(),from,center.Y,-1,0,yearRow.Height,Fonts.Year,to-from,true,true,0f,null);
}
else{
DrawText(year.Year.ToString(),(from+to)/2f,center.Y,0,0,yearRow.Height,Fonts.Year,to-from,true,true,0f,null);
}
year=nextYear;
}
}

if(DayWidth>=0.522f){
var month=_visibleStart.Date;
// This rewinds to the 1st of the month. For example, the 15th subtracts 14 days.
month+=TimeSpan.FromDays(-(month.Day-1));
while(month<_visibleEnd){
var x=DateToX(month);
var nextMonth=month+TimeSpan.FromDays(DateTime.DaysInMonth(month.Year,month.Month));
var nextX=DateToX(nextMonth);
Canvas.FillColor=Palette.MonthText;
var from=Math.Max(x+2f,ruler.Left+2f);
var to=Math.Min(nextX-2f,ruler.Right-2f);
var room=to-from;
var center=Stage.Geometry.Center(monthRow);
if(DayWidth<1.3920002f){
// Below 1.392 pixels per day, only the first character of the formatted month is drawn.
var label=month.ToString(Unscramble("eb{","ÐZ>¾\u0093ÄÜ")).Substring(0,1);
if(Options.AlignLabelsLeft){
DrawText(label,from,center.Y,-1,0,monthRow.Height,Fonts.Month,null,false,true,0f,null);
}
else{
DrawText(label,(from+to)/2f,center.Y,0,0,monthRow.Height,Fonts.Month,null,false,true,0f,null);
}
}
else{
var label=DayWidth>=4.6400003f
?month.ToString(Unscramble("Sha~w",""))
:month.ToString(Unscramble("îçü","¦\u0003±H\u0083â0àñöS"));
var result=DrawText(label,from,center.Y,-1,0,monthRow.Height,Fonts.Month,room,false,true,0f,null);
// The year is added only when the month label was not clipped. It starts right after the month
// label's width and uses the room that is left.
if(yearFade>0f&&!result.Clipped){
Canvas.FillColor=Stage.Colors.WithAlpha((int)(yearFade*255f),Palette.MonthText);
var yearLabel=Unscramble("³","¤Lä½\u00AD^.")+$"{month.Year}";
DrawText(yearLabel,from+result.Size.Width,center.Y,-1,0,monthRow.Height,Fonts.Month,room-result.Size.Width,false,true,0f,null);
}
}
month=nextMonth;
}
}

var day=_visibleStart.Date;
while(day<_visibleEnd){
var x=DateToX(day);
var nextX=DateToX(day+TimeSpan.FromDays(1d));
if(day.DayOfWeek==DayOfWeek.Saturday||day.DayOfWeek==DayOfWeek.Sunday){
Canvas.FillColor=Palette.WeekendText;
}
else{
Canvas.FillColor=Palette.WeekdayText;
}
var from=Math.Max(x+2f,ruler.Left+2f);
var to=Math.Min(nextX,ruler.Right-2f);
// Day labels appear at 17.4 pixels per day and up, with richer formats at 58, 116 and 232. The
// centered variants use the middle of the day cell, x+DayWidth/2.
if(DayWidth>=17.4000015f){
var fontSize=dayRow.Height;
var room=to-from;
var center=Stage.Geometry.Center(dayRow);
if(DayWidth>=232.000015f){
DrawText(day.ToString(Unscramble("","nCÙ\u008A")),from,center.Y,-1,0,fontSize,Fonts.Day,room,false,true,0f,null);
}
else if(DayWidth>=116.0000076f){
DrawText(day.ToString(Unscramble("","\u000C²Â©È*\u009E")),from,center.Y,-1,0,fontSize,Fonts.Day,room,false,true,0f,null);
}
else if(DayWidth>=58.0000038f){
if(Options.AlignLabelsLeft){
DrawText(day.ToString(Unscramble(""," M³®»\\í¿>")),from,center.Y,-1,0,fontSize,Fonts.Day,room,false,true,0f,null);
}
else{
DrawText(day.ToString(Unscramble("a,>:ELK","âÜ*\u001Bõ¯\u0089ÆÊ\u0082")),x+DayWidth/2d,center.Y,0,0,fontSize,Fonts.Day,room,false,true,0f,null);
}
}
else if(Options.AlignLabelsLeft){
DrawText(day.Day.ToString(),from,center.Y,-1,0,fontSize,Fonts.Day,room,false,true,0f,null);
}
else{
DrawText(day.Day.ToString(),x+DayWidth/2d,center.Y,0,0,fontSize,Fonts.Day,room,false,true,0f,null);
}
}
// Because && binds tighter than ||, a day gets a tick if it is the 1st of a month, if it is a
// Sunday at 2.32 pixels per day or more, or if the day width is at least 9.28.
if(DayWidth>=9.2800007f||(day.DayOfWeek==DayOfWeek.Sunday&&DayWidth>=2.3200002f||day.Day==1)){
var tickWidth=day.DayOfYear==1?1f:day.Day==1?1f:day.DayOfWeek==DayOfWeek.Sunday?0.75f:0.5f;
if(DayWidth<9.2800007f){
tickWidth*=0.5f;
}
Canvas.StrokeWidth=tickWidth;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(x,dayRow.Top).LineTo(x,dayRow.Bottom).Build()).InLayer(4);
if(day.DayOfYear==1){
Canvas.StrokeWidth=1f;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(x,yearRow.Y).LineTo(x,yearRow.Bottom).Build()).InLayer(4);
}
if(day.Day==1){
Canvas.StrokeWidth=1f;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(x,monthRow.Y).LineTo(x,monthRow.Bottom).Build()).InLayer(4);
}
}
// At 9.28 pixels per day and up, weekend days get a thin line along the top of the hour row.
if(DayWidth>=9.2800007f){
if(day.DayOfWeek==DayOfWeek.Sunday||day.DayOfWeek==DayOfWeek.Saturday){
Canvas.StrokeWidth=0.5f;
Canvas.StrokeColor=Palette.WeekendText;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(x,hourRow.Top+0.5f).LineTo(DateToX(day+TimeSpan.FromDays(1d)),hourRow.Top+0.5f).Build()).InLayer(4);
Canvas.StrokeColor=Palette.Border;
}
}
day+=TimeSpan.FromDays(1d);
// With no day row, the loop jumps ahead to the next 1st of the month. For example, March 2
// advances to April 1, so only month-start ticks are visited.
if(dayRow.Height==0f){
while(day.Day!=1){
day+=TimeSpan.FromDays(1d);
}
}
}

if(hourRow.Height>0f){
var hour=_visibleStart.Date;
while(hour<_visibleEnd){
var x=DateToX(hour);
var nextHour=hour+TimeSpan.FromHours(1d);
var nextX=DateToX(nextHour);
var tickWidth=0.25f;
// Midnight and noon ticks are four times wider, 1 instead of 0.25.
if(hour.Hour%12==0){
tickWidth*=4f;
}
Canvas.StrokeWidth=tickWidth;
var tickHeight=hourRow.Height;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(x,hourRow.Top).LineTo(x,hourRow.Top+tickHeight).Build()).InLayer(5);
if(DayWidth>=174.000015f){
// When compact night hours are on, hours before 6 or from 22 use 30% of the day width to pick
// their format. For example, a DayWidth of 1000 gives 300, which is below 348, so the font size
// and margin shrink.
var night=Behavior.CompactNightHours&&(hour.Hour<6||hour.Hour>=22);
var fontSize=hourRow.Height;
var width=nextX-x;
Canvas.FillColor=Palette.HourText;
var effectiveWidth=night?DayWidth*0.3:DayWidth;
var margin=2f;
string label;
if(effectiveWidth>=812.00006f){
label=hour.ToString(Unscramble("b1lk","ôÓÑoÎ\u009A{a")).ToLower();
}
else if(effectiveWidth>=464.00003f){
label=hour.ToString(Unscramble("hs","¼Ï\u0081ñ")).ToLower();
}
else{
if(effectiveWidth<348.00003f){
fontSize*=0.5f;
margin*=0.35f;
}
label=hour.ToString(Unscramble("\u0014÷","\u0002\u0019ònY³m\r£×væ"));
// The last character of the formatted hour is dropped before drawing.
label=label.Substring(0,label.Length-1);
}
var from=Math.Max(x+margin,ruler.Left+margin);
var to=Math.Min(nextX-margin,ruler.Right-margin);
var center=Stage.Geometry.Center(hourRow);
if(Options.AlignLabelsLeft){
DrawText(label,from,center.Y,-1,0,fontSize,Fonts.Hour,to-from,false,true,0f,null);
}
else{
DrawText(label,x+width/2f,center.Y,0,0,fontSize,Fonts.Hour,to-from,false,true,0f,null);
}
}
hour=nextHour;
}
}

// A separator is drawn under each row that has a height above zero.
if(Style.BorderWidth>0f){
Canvas.StrokeWidth=Style.BorderWidth;
if(yearRow.Height>0f){
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(ruler.Left,yearRow.Bottom).LineTo(ruler.Right,yearRow.Bottom).Build()).InLayer(4);
}
if(monthRow.Height>0f){
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(ruler.Left,monthRow.Bottom).LineTo(ruler.Right,monthRow.Bottom).Build()).InLayer(4);
}
if(dayRow.Height>0f){
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(ruler.Left,dayRow.Bottom).LineTo(ruler.Right,dayRow.Bottom).Build()).InLayer(4);
}
if(hourRow.Height>0f){
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(ruler.Left,hourRow.Bottom).LineTo(ruler.Right,hourRow.Bottom).Build()).InLayer(4);
}
}

// The current-time line runs from the top of the now-line area down to the ruler's bottom, so it
// crosses every ruler row.
var nowX=DateToX(Now);
Canvas.StrokeWidth=1f;
Canvas.StrokeColor=Palette.NowLine;
Canvas.DrawPath(Stage.Paths.PathBuilder.Create().MoveTo(nowX,nowLine.Y).LineTo(nowX,ruler.Bottom).Build()).InLayer(15);
}
}
