using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxxxxx_xxxx_x_x____3;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_xx__x__xx_x__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x__x_x_xx_____x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
	/// <summary>
	/// 卡片的特定类型
	/// </summary>
	public enum CardCategory
	{
		/// <summary>
		/// 公共三级类目卡片
		/// </summary>
		CommonCatalog,
		
		/// <summary>
		/// 概念卡片
		/// </summary>
		Concept,
		
		/// <summary>
		/// 私有标签卡片
		/// </summary>
		PrivateLabel,
		
		/// <summary>
		/// 公共其他卡片
		/// </summary>
		CommonOther
    }
}
