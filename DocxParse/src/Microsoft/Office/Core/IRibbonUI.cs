using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// 自定义Ribbon界面的控制接口
	/// </summary>
	[ComImport, Guid("000C03A7-0000-0000-C000-000000000046"), TypeIdentifier]
	public interface IRibbonUI
	{
		// Methods

		/// <summary>
		/// 此方法作用是激活Ribbon中选中的项卡
		/// </summary>
		/// <param name="ControlID">要设置为激活状态的项卡id</param>
		[DispId(4)]
		void ActivateTab([In, MarshalAs(UnmanagedType.BStr)] string ControlID);
	}
}
