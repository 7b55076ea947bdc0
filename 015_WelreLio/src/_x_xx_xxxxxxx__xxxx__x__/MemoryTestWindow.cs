using System;
using System.IO;
using Xwt;
using Xwt.Drawing;
using System.Collections.Generic;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
	public class MemoryTestWindow : Window {
		Xwt.TextEntry statusEntry;
		int loadCount;
		int boxCount;
		bool autoLoad=false;
		HBox testArea;
		int nestRuns = 0;
		const bool TestEnabled = true;
		ScrollView scrollView;
		string testFilePath = Decode("", "ÝZ\u0001)uG\u009C2");
		List<Widget> createdWidgets = new List<Widget>();
		public MemoryTestWindow() {			
			Title = Decode("éÎßÖ²¾î\u0081¹\u0090\u009EÑ¼ifbz{", "{4ñ\u0003f\t");
						
			var vbox = new VBox();
			Content = vbox;
			
			
			statusEntry = new _______xx___xxx_xxx_x_(){ Sensitive=false};	
			vbox.PackStart(statusEntry);
			
																
			var toggleButton = new _xxx____xx___x_xxx_x_x(Decode("ÁóÄÍÝÝ\u009F\u008F\u00A0µ¼\u0087É³\u0085\u009Bgy}tL", ""));
			vbox.PackStart(toggleButton);
			toggleButton.Clicked += (sender, e) =>{
				autoLoad = !autoLoad;
			};
			
			var collectButton = new _xxx____xx___x_xxx_x_x(Decode("Àæôùí\u0086ùÑÈ¶é\u0091¥»\u0084ÌÕÚEhbu\u007FBI\u0013y.$#3>\u0010", ""));
			vbox.PackStart(collectButton);
			collectButton.Clicked += (sender, e) =>{
				ClearTestArea();
				System.GC.Collect(99,System.GCCollectionMode.Forced,true);
};
			
			var nestButton = new _xxx____xx___x_xxx_x_x(Decode("ÁûõöêÀ\u008CñÕ¹\u00AD¼", "´i¡Â1"));
			vbox.PackStart(nestButton);
			nestButton.Clicked += (sender, e) =>{
				AddNestedBoxes();
};
			
			
			var buttonsButton = new _xxx____xx___x_xxx_x_x(Decode("", "\u0096K÷ÔD¢¶MßcuÜ\u0090\t"));
			vbox.PackStart(buttonsButton);
			buttonsButton.Clicked += (sender, e) =>{
				AddManyButtons();
};
			
			var scrollButton = new _xxx____xx___x_xxx_x_x(Decode("", "Kò\u001E6g¡ù¨JGT"));
			vbox.PackStart(scrollButton);
			scrollButton.Clicked += (sender, e) =>{
				int counter =0;
				_x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(100,()=>{
					AddScrollView();
					counter++;
					Console.WriteLine(Decode("¤\u009C\u0090\u009Dpn2jCUAYPc+#=>F", "£\u0095,\u0082D»:³*?¥Ù\u0019`x") + counter);
					return counter <10;});
			};
			
			
			testArea = new HBox(){ WidthRequest=1000,HeightRequest=800 , ExpandVertical=true,ExpandHorizontal=true};
			testArea.BackgroundColor = Colors.Yellow;
			vbox.PackStart(testArea	);
			
			Show();
						_x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(50,delegate(){ 
				if(autoLoad)
				{
					LoadTestFile(20);
				}				
				statusEntry.Text= Decode("kDQP[6v", "")+ loadCount+ Decode("J3\u0017\u0007ãþ®", "")+ boxCount+ Decode("", "\\vÕ:'êüj")+ System.GC.GetTotalMemory(false);
				return true;});
		
		}

		void AddManyButtons()
		{
			ClearTestArea();	
			for(int i =0;i<100;i++)
			{
				var _ = new _xxx____xx___x_xxx_x_x(_x__x_x__x_xxxx________x._x_xx__xxxx__xx_x__xx._x__xx_xx_xx_____xxxx_(Decode("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7aEA@Hm:??", "'à\u0081í³")));
				testArea.PackStart(_);
			
			}
		}
		
		void AddScrollView()
		{
			ClearTestArea();	
			
			
			scrollView = new __xxxxx__xx_xxxxxx___xxx(){ Content=new _xxx____xx___x_xxx_x_x(Decode("°e~", "$ñ¢@\u0005ncçB\u001Eîü"))};
			
			testArea.PackStart(scrollView,true);
		}
		
		
		void AddNestedBoxes()
		{
			ClearTestArea();
			
			AddNestedBox(testArea, 100);
			
			nestRuns++;
			
		}

		void ClearTestArea()
		{
			testArea.Clear();	
			if(scrollView!=null)
			{
				scrollView.Dispose();
				scrollView =null;
			}
			createdWidgets.Clear();
			
			
		}
		
		void AddNestedBox(Box parent, int depth)
		{
			
				var box = new HBox(){ Margin=1,ExpandVertical=true,ExpandHorizontal=true,WidthRequest=parent.WidthRequest-2};
				
			
			this.createdWidgets.Add(box);
			
			boxCount++;
				if(nestRuns %2 ==0)
				{
					if(depth%2 ==0)
					{
						box.BackgroundColor = Colors.Red;
					}
					else
					{
						box.BackgroundColor = Colors.Blue;
					}
				}
				else
				if(depth%2 ==0)
				{
					box.BackgroundColor = Colors.Green;
				}
				else
				{
					box.BackgroundColor = Colors.Purple;
				}
			box.BoundsChanged +=OnBoxBoundsChanged;
				
			parent.PackStart(box);
			depth--;
				if(depth >0)
				{
					AddNestedBox(box,depth);
				}			
		}

		void OnBoxBoundsChanged(object sender, EventArgs e) {
			_ = Decode("¯", "£Q\u009B>Ú\u0008")[0];
				
		}

	
		void LoadTestFile(int count)
		{
			for(int i =0;i<count;i++)
			{
				if(!File.Exists(testFilePath))
				{
				Console.WriteLine(Decode("", "")+ testFilePath +Decode("\u0016\u0010d87-@\u000E\u0003\u0014\u001BæÚðì÷\u0086ÝÆÔ²¬¢»§", ""));
					return ;
				}
				_x__x_x__x_xxxx________x._x_xx__xxxx__xx_x__xx.__x__x_x__x_x__x_x_x__x_(testFilePath, null).GetType();
				loadCount++;
			}	
		}


		static string Decode(string text, string key)
		{
			char seed= (char)(key[0]+key[1]
				+key[2]+key[3]);
			char[] chars = text.ToCharArray ();
			for(int i =0;i<chars.Length;i++)
			{
				chars[i] =  (char)(chars[i] ^ ((seed+i*7)%0xff));	
			}
				return new string (chars);
		}
		
	}	
}
