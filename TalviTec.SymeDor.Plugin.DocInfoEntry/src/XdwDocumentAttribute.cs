/*
 * Reads an XDW document's type name, then its property list, through the inherited pick-out steps,
 * stopping at the first failure.
 */
using System;
using System.Collections.Generic;

using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
	/// <summary>
	/// XDW文書属性を扱うラッパークラスです。
	/// </summary>
	/// <remarks>
	/// XDW文書の文書情報を取得・設定します。
	/// </remarks>
	internal class XdwDocumentAttribute : DocumentAttribute
	{
		/// <summary>
		/// Fixed names passed to pickOutAttributes on every PickOut call; being static, all
		/// instances share this list.
		/// </summary>
		private static List<String> reservedProperties = new List<String>
		{
			 "%Title"
			,"%Subject"
			,"%Author"
			,"%Keywords"
			,"%Comments"
		};

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public XdwDocumentAttribute()
		{
			this.DocumentAttributes = new System.Collections.Generic.List<PropertyInfo>();
		}

		/// <summary>
		/// If the document-type step fails, properties is left untouched and false is returned.
		/// </summary>
		public bool PickOut(ref string documentTypeName, ref System.Collections.Generic.List<PropertyInfo> properties)
		{
			// 文書種類取得
			if (!this.pickOutDocumentType(ref documentTypeName))
			{
				return false;
			}

			// 属性取得
			if (!this.pickOutAttributes(ref properties, XdwDocumentAttribute.reservedProperties))
			{
				return false;
			}

			return true;
		}
	}
}
