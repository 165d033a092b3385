/*
 * Registers documents by file extension and pairs each original with a working-copy object, then
 * lets callers point the copy at a file and write one custom attribute to either one. Three
 * parallel lists hold the originals, the copies and the type codes. SetOriginalDocument has to run
 * before SetCopyDocument or SetPropertySets can reach that index. GetStandardFileInfo,
 * GetPropertySymeDor and GetPropertyPDF work from a path alone and do not touch the lists. Every
 * method reports its outcome as a UInt64 built by ResultDocumentController.Create.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
	/// <summary>
	/// Keeps each registered document as an original and a working copy under one index. It reads
	/// standard file, SymeDor and PDF properties and writes one custom attribute back.
	/// </summary>
	public class DocumentController {

		/// <summary>
		/// SetPropertySets uses these values to choose between OrgDocument and CopyDocument; any
		/// other value is rejected with code (1,2).
		/// </summary>
		public const int DOC_TARGET_ORG = 0;
		public const int DOC_TARGET_COPY = 1;

		/// <summary>
		/// AnalyzeDocumentType returns these codes and DocumentType stores them. XDW and XBD both
		/// get XdwDocument objects.
		/// </summary>
		public const int DOC_TYPE_XDW = 0;
		public const int DOC_TYPE_XBD = 1;
		public const int DOC_TYPE_XCT = 2;
		public const int DOC_TYPE_PDF = 3;
		public const int DOC_TYPE_UNKNOWN = 4;
		/// <summary>
		/// The three lists grow together in SetOriginalDocument, so position i in each one
		/// describes the same registered document. A copy entry starts with a null FilePath until
		/// SetCopyDocument gives it one.
		/// </summary>
		public List<IDocument> OrgDocument;
		protected List<IDocument> CopyDocument;
		public List<int> DocumentType;

		/// <summary>
		/// These values are passed to OpenDocument. SetPropertySets opens with UPDATE, and the
		/// reading methods pass 0, which equals READONLY.
		/// </summary>
		public const int DOC_ACCESSTYPE_READONLY = 0;
		public const int DOC_ACCESSTYPE_UPDATE = 1;

		/// <summary>
		/// The struct mirrors the shell's file-info structure. The two strings are marshalled
		/// inline as fixed buffers of 260 and 80 characters, in Unicode to match the DllImport.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
			private struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		/// <summary>
		/// GetFileType uses only SHGFI_TYPENAME here, so only szTypeName is meant to be filled.
		/// </summary>
		private const uint SHGFI_ICON = 0x000000100;
		private const uint SHGFI_LARGEICON = 0x000000000;	// 32x32
		private const uint SHGFI_SMALLICON = 0x000000001;	// 16x16
		private const uint SHGFI_TYPENAME = 0x000000400; 

		/// <summary>
		/// SHGetFileInfo writes its results into psfi, and cbSizeFileInfo must be the marshalled
		/// size of that struct.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Unicode)]
		private static extern IntPtr SHGetFileInfo(
											string pszPath,
											uint dwFileAttributes,
											ref SHFILEINFO psfi,
											uint cbSizeFileInfo,
											uint uFlags );
														
		/// <summary>
		/// The lists are created here so that Clear, Add and Count work from the first call without
		/// null checks.
		/// </summary>
		public DocumentController() {
			OrgDocument = new List<IDocument>();
			CopyDocument = new List<IDocument>();
			DocumentType = new List<int>();
		}

		~DocumentController() {
		}

		/// <summary>
		/// オリジナルファイルの設定
		/// </summary>
		/// <param name="orgFile">オリジナルファイルパス</param>
		/// <returns>エラーコード</returns>
		public UInt64 SetOriginalDocument(string orgFile, bool clear = true)
		{
			// resultApi stays 0 throughout, so the unknown-type and success results both carry 0
			// as the API value.
			int resultApi = 0;
			// With the default clear=true the new document ends up at index 0. With clear=false it
			// is appended at the old Count, e.g. index 2 after two earlier registrations.
			if(clear) {
				OrgDocument.Clear();
				CopyDocument.Clear();
				DocumentType.Clear();
			}
			
			IDocument orgDoc, copyDoc;

			int type = 0;
			// The type depends on the extension only, so "scan.PDF" maps to DOC_TYPE_PDF because
			// the comparison ignores case.
			type = AnalyzeDocumentType(orgFile);
			switch(type) {
			case DOC_TYPE_XDW:
			case DOC_TYPE_XBD:
				orgDoc = new XdwDocument();
				orgDoc.FilePath = orgFile;
				copyDoc = new XdwDocument();
				copyDoc.FilePath = null;
				break;
			case DOC_TYPE_XCT:
				orgDoc = new XctDocument();
				orgDoc.FilePath = orgFile;
				copyDoc = new XctDocument();
				copyDoc.FilePath = null;
				break;
			case DOC_TYPE_PDF:
				orgDoc = new PdfDocument();
				orgDoc.FilePath = orgFile;
				copyDoc = new PdfDocument();
				copyDoc.FilePath = null;
				break;
			// An unknown extension returns (1,2) and adds nothing. If clear was true, the lists
			// have already been emptied at this point.
			default:
				return ResultDocumentController.Create(
						(byte)1,
						(byte)2,
						resultApi,
						""
				);
			}

			int typeProtect = 0;
			int availProtect = 0;

			// The protection query runs on the original before anything is stored. A negative
			// result is logged and returns code 26 for XCT or 27 for the other types.
			int wkresultApi = orgDoc.GetProtectionInformation (ref typeProtect, ref availProtect);
			if (wkresultApi < 0) {
				typeProtect = -1;
				availProtect = -1;

				DevLog.WriteErr (DevLog.ModDocCont, string.Format ("resultApi={0}", wkresultApi));
				if (type == DOC_TYPE_XCT) {
					return ResultDocumentController.Create (orgDoc, (byte)26, wkresultApi, "");
				}
				return ResultDocumentController.Create (orgDoc, (byte)27, wkresultApi, "");
			}

			// Any nonzero protection type rejects the file with (1,28), and the lists stay as they
			// were.
			if(typeProtect != 0) {
				return ResultDocumentController.Create(
						(byte)1,
						(byte)28,
						wkresultApi,
						""
				);
			}
			// All three lists are appended in one step so their indexes stay aligned.
			OrgDocument.Add(orgDoc);
			CopyDocument.Add(copyDoc);
			DocumentType.Add(type);
			return ResultDocumentController.Create((byte)0, (byte)0, resultApi, "");
		}

		/// <summary>
		/// ドキュメントタイプの解析
		/// </summary>
		/// <param name="path">ファイルパス</param>
		/// <returns>ドキュメントタイプ</returns>
		private int AnalyzeDocumentType(string path ) {
			// This local shadows the DocumentType field, so the method never writes to the list.
			int DocumentType = 0;

			// GetExtension includes the dot, e.g. ".xdw". A path without an extension gives an
			// empty string and falls through to DOC_TYPE_UNKNOWN.
			string extname = System.IO.Path.GetExtension( path );

			if( String.Compare( ".xdw", extname, true ) == 0 ) {
				DocumentType = DOC_TYPE_XDW;
			} else if( String.Compare( ".xbd", extname, true ) == 0 ) {
				DocumentType =  DOC_TYPE_XBD;
			} else if( String.Compare( ".xct", extname, true ) == 0 ) {
				DocumentType =DOC_TYPE_XCT;
			} else if( String.Compare( ".pdf", extname, true ) == 0 ) {
				DocumentType =DOC_TYPE_PDF;
			} else {
				DocumentType = DOC_TYPE_UNKNOWN;
			}

			return DocumentType;
		}

		#region documentController
		public char Chr(int i)
		{
			return Convert.ToChar(i);
		}

		public String GetFileType(string name) 
		{ 
			// Both buffers are pre-filled with NUL characters to their marshalled lengths. The
			// return value of SHGetFileInfo is not checked, so szTypeName is returned as the
			// struct holds it after the call.
			SHFILEINFO shfi = new SHFILEINFO(); 
			shfi.szDisplayName = new string(Chr(0), 260); 
			shfi.szTypeName = new string(Chr(0), 80); 
			SHGetFileInfo(name, 0, ref shfi, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shfi),  SHGFI_TYPENAME);
			return shfi.szTypeName;
		}

		/// <summary>
		/// ドキュメント標準情報取得
		/// </summary>
		/// <param name="targetFilePath">ファイルパス</param>
		/// <param name="standardInfo">標準情報</param>
		/// <returns>エラーコード</returns>
		public UInt64 GetStandardFileInfo(
				string targetFilePath, 
				ref FileAttribute standardInfo )
		{
			// resultAPI is never changed, so the method reports success whenever no exception
			// occurs. FileInfo.Length throws FileNotFoundException for a missing file, and the
			// three timestamps are in local time.
			int resultAPI = 0;

			FileInfo wkInfo = new FileInfo( targetFilePath );
			standardInfo.Path = targetFilePath;
			standardInfo.FileSize = wkInfo.Length;
			standardInfo.FileType = GetFileType( targetFilePath );
			standardInfo.dtCreation = File.GetCreationTime( targetFilePath );
			standardInfo.dtLastWrite = File.GetLastWriteTime( targetFilePath );
			standardInfo.dtLastAccess = File.GetLastAccessTime( targetFilePath );

			return ResultDocumentController.Create(
					(byte)0,
					(byte)0,
					resultAPI,
					""
			);
		}

		/// <summary>
		/// SymeDorドキュメント情報取得
		/// </summary>
		/// <param name="targetFilePath">ファイルパス</param>
		/// <param name="propertyInfo">SymeDorドキュメント情報</param>
		/// <param name="specialInfo">特殊情報</param>
		/// <returns>エラーコード</returns>
		public UInt64 GetPropertySymeDor(
				string targetFilePath,
				ref List<CustomAttribute> propertyInfo,
				ref DocumentAttribute specialInfo )
		{
			int resultAPI = 0;
			string AttributeName = string.Empty;
		    int valueType = 0;
		    object valueValue = null;

		    // The file is opened with access 0. Any failure from open, info or close closes the
		    // document and returns code 18 together with the API value.
		    XdwDocument xdoc = new XdwDocument( targetFilePath );
			resultAPI = xdoc.OpenDocument( 0 );
			if (resultAPI != 0) {
				xdoc.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)xdoc,
						(byte)18,
						resultAPI,
						""
				);
			}

			//ドキュメント構造情報の取得（ページ数など)
			resultAPI = xdoc.GetDocumentInfo();
			if (resultAPI != 0){
				xdoc.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)xdoc,
						(byte)18,
						resultAPI,
						""
				);
			}

			// Attribute orders are 1-based and the bound is inclusive, so a count of 3 reads
			// orders 1, 2 and 3. The caller's list is appended to, not cleared, so repeated calls
			// add to it.
			int numAttribute = xdoc.GetDocumentAttributeNumber();
			for (int i = 1; i <= numAttribute; i++) {
				xdoc.GetDocumentAttributeByOrder(i, ref AttributeName, ref valueType, ref valueValue );
				CustomAttribute fileAttribute = new CustomAttribute(AttributeName, valueType, valueValue);
				propertyInfo.Add(fileAttribute);
			}

			// 特殊プロパティ情報：ドキュメント構造情報から
			specialInfo.pages = xdoc.XdwDocInfo.Pages;

			// 特殊プロパティ情報：title
			resultAPI = xdoc.GetDocumentAttributeByName("%Title", ref valueType, ref valueValue);
			if (resultAPI == 0) {
				specialInfo.title = valueValue.ToString();
			}

			// 特殊プロパティ情報：subject
			resultAPI = xdoc.GetDocumentAttributeByName("%Subject", ref valueType, ref valueValue);
			if (resultAPI == 0) {
				specialInfo.subject = valueValue.ToString();
			}

			// 特殊プロパティ情報：author
			resultAPI = xdoc.GetDocumentAttributeByName("%Author", ref valueType, ref valueValue);
			if (resultAPI == 0) {
				specialInfo.author = valueValue.ToString();
			}

			// 特殊プロパティ情報：keyword
			resultAPI = xdoc.GetDocumentAttributeByName("%Keywords", ref valueType, ref valueValue);
			if (resultAPI == 0) {
				specialInfo.keyword = valueValue.ToString();
			}

			// 特殊プロパティ情報：comment
			resultAPI = 	xdoc.GetDocumentAttributeByName("%Comments", ref valueType, ref valueValue);
			if (resultAPI == 0) {
				specialInfo.comment = valueValue.ToString();
			}

			// The close result decides the final code: 18 if nonzero, 0 otherwise.
			resultAPI = xdoc.CloseDocument();
			if (resultAPI != 0) {
				return ResultDocumentController.Create(
						(IDocument)xdoc,
						(byte)18,
						resultAPI,
						""
				);
			}
			return ResultDocumentController.Create(
					(IDocument)xdoc,
					(byte)0,
					resultAPI,
					""
			);
		}

		/// <summary>
		/// PDFドキュメント情報の取得
		/// </summary>
		/// <param name="targetFilePath">ファイルパス</param>
		/// <param name="propertyInfo">PDFドキュメント情報</param>
		/// <param name="specialInfo">特殊スタティック情報（subject,title等)</param>
		/// <returns>エラーコード</returns>
		public UInt64 GetPropertyPDF(
				string targetFilePath,
				ref List<CustomAttribute> propertyInfo,
				ref DocumentAttribute specialInfo )
		{

			int resultAPI = 0;
			string AttributeName = string.Empty;
			int valueType = 0;
			object valueValue = null;

			PdfDocument pdfObj = new PdfDocument(targetFilePath);

			// A missing file is caught before opening and returns code 23 while resultAPI is still
			// 0.
			if(!File.Exists(pdfObj.FilePath)) {
				pdfObj.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)pdfObj,
						(byte)23,
						resultAPI,
						""
				);
			}

			//PDFドキュメントのオープン
			resultAPI = pdfObj.OpenDocument( 0 ); 
			if (resultAPI != 0){
				pdfObj.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)pdfObj,
						(byte)18,
						resultAPI,
						""
				);
			}

			//ドキュメント構造情報の取得（ページ数など)
			resultAPI = pdfObj.GetDocumentInfo();
			if (resultAPI != 0){
				pdfObj.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)pdfObj,
						(byte)18,
						resultAPI,
						""
				);
			}

			//暗号化状態の取得								
			int typeProtect = 0;
			int availProtect = 0;
			// The protection check runs after open and GetDocumentInfo. An API failure returns 18,
			// and any nonzero protection type closes the file and returns 20.
			resultAPI = pdfObj.GetProtectionInformation( ref typeProtect, ref availProtect);
			if (resultAPI != 0){
				pdfObj.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)pdfObj,
						(byte)18,
						resultAPI,
						""
				);
			}
			if(typeProtect != 0) {
				pdfObj.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)pdfObj,
						(byte)20,
						resultAPI,
						""
				);
			}

			//文書ドキュメント属性情報の数を取得
			int  numAttribute = pdfObj.GetDocumentAttributeNumber();
			// A negative attribute count also returns 20 after closing.
			if (numAttribute < 0){
				pdfObj.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)pdfObj,
						(byte)20,
						resultAPI,
						""
				);
			}
			for (int i=1; i<=numAttribute; i++){
				pdfObj.GetDocumentAttributeByOrder(i, ref AttributeName,  ref valueType, ref valueValue );
				CustomAttribute fileAttribute = new CustomAttribute(AttributeName, valueType, valueValue);
				propertyInfo.Add(fileAttribute);
			}

			//特殊プロパティ情報：pagesのみ（独自）
			specialInfo.pages= pdfObj.PdfDocHandle.getNumberOfPages();

			specialInfo.title = pdfObj.PdfDocInfo.getTitle();
			specialInfo.subject = pdfObj.PdfDocInfo.getSubject();
			specialInfo.author = pdfObj.PdfDocInfo.getAuthor();
			specialInfo.keyword = pdfObj.PdfDocInfo.getKeywords();
			specialInfo.comment = "";

			//PDFドキュメントのクローズ
			resultAPI = pdfObj.CloseDocument();
			if (resultAPI != 0){
				return ResultDocumentController.Create(
						(IDocument)pdfObj,
						(byte)18,
						resultAPI,
						""
				);
			}
			return ResultDocumentController.Create(
					(IDocument)pdfObj,
					(byte)0,
					resultAPI,
					""
			);
		}

		/// <summary>
		/// 解放処理
		/// </summary>
		/// <returns>エラーコード</returns>
		/// <remarks>アプリケーションを終了するまでに一度の処理</remarks>
		public UInt64 DocContFinalize()
		{
			// XdwFinalize's return is passed on as the API value, while the first two result codes
			// are always 0.
			DevLog.WriteInfo(DevLog.ModDocCont, "Start");
			int ret = 0;
			ret =XdwDocument.XdwFinalize();
			DevLog.WriteInfo(DevLog.ModDocCont, string.Format("End"));
			return ResultDocumentController.Create(
					(byte)0,
					(byte)0,
					ret,
					""
			);
		}

		/// <summary>
		/// 新規ドキュメントの設定
		/// </summary>
		/// <param name="index">ファイル指定用のインデックス</param>
		/// <param name="filePath">ファイルパス</param>
		/// <returns>エラーコード</returns>
		public UInt64 SetCopyDocument(int index, string filePath) 
		{
			int ret = 0;
			// Only the upper bound is checked. A negative index passes this test and reaches the
			// List indexer, which throws ArgumentOutOfRangeException.
			if (CopyDocument.Count <= index) {
				return ResultDocumentController.Create(
						(byte)1,
						(byte)2,
						ret,
						""
				);
			}

			// A null slot returns (1,1). Otherwise only the path changes, and the document class
			// chosen at registration is kept.
			if (CopyDocument[index] != null) {
				CopyDocument[index].FilePath = filePath;
			} else {
				return ResultDocumentController.Create(
						(byte)1,
						(byte)1,
						ret,
						""
				);
			}
			return ResultDocumentController.Create(
					(byte)0,
					(byte)0,
					ret,
					""
			);
		}

		/// <summary>
		/// ドキュメント情報の更新
		/// </summary>
		/// <param name="target">ドキュメントの対象区別</param>
		/// <param name="index">ドキュメント指定用のインデックス</param>
		/// <param name="customAttribute">カスタム属性情報</param>
		/// <returns>エラーコード</returns>
		public UInt64 SetPropertySets(int target, int index, CustomAttribute customAttribute)
		{
			// The steps run in order: select the document, require a path, open for update, read
			// info, set the attribute, save, then close. Every failure after the open closes the
			// document before returning.
			DevLog.WriteInfo(DevLog.ModDocCont, string.Format( "Start target={0} index={1}", target, index ));
			int ret = 0;
			IDocument doc = null;

			if (target == DOC_TARGET_ORG) {
				if (OrgDocument.Count <= index) {
					return ResultDocumentController.Create(
							(byte)1,
							(byte)2,
							ret,
							""
					);
				}
				doc = OrgDocument[index];
			} else if(target == DOC_TARGET_COPY) {
				if (CopyDocument.Count <= index) {
					return ResultDocumentController.Create(
							(byte)1,
							(byte)2,
							ret,
							""
					);
				}
				doc = CopyDocument[index];

			} else {
				return ResultDocumentController.Create(
						(byte)1,
						(byte)2,
						ret,
						string.Format("target={0}", target)
				);
			}

			// A copy that never went through SetCopyDocument has a null path and stops here with
			// (1,3).
			if (string.IsNullOrEmpty(doc.FilePath)) {
				return ResultDocumentController.Create(
						(byte)1,
						(byte)3,
						ret,
						""
				);
			}

			ret = doc.OpenDocument( DOC_ACCESSTYPE_UPDATE );
			// The checks here use < 0, so positive returns count as success. The reading methods
			// above instead treat any nonzero return as failure.
			if (ret < 0) {
				doc.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)doc,
						(byte)19,
						ret,
						""
				);
			}

			ret = doc.GetDocumentInfo();
			if (ret < 0) {
				doc.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)doc,
						(byte)19,
						ret,
						""
				);
			}

			ret = doc.SetDocumentAttribute(customAttribute.Name, customAttribute.Type, customAttribute.Value);
			if (ret < 0) {
				doc.CloseDocument();
				return ResultDocumentController.Create(
						(IDocument)doc,
						(byte)19,
						ret,
						""
				);
			}

			// Save errors that match the PdfDocument constants map to 21, 22 or 25, and every
			// other negative value maps to 24. The comparison is made for every document type, not
			// only PDF.
			ret = doc.SaveDocument();
			if (ret < 0) {
				doc.CloseDocument();
				if (ret == PdfDocument.ERROR_SETMODDATE) {
					return ResultDocumentController.Create(
							(IDocument)doc,
							(byte)21,
							ret,
							""
					);
				    } else if (ret == PdfDocument.ERROR_SETXMPDATA) {
				        return ResultDocumentController.Create(
							(IDocument)doc,
							(byte)22,
							ret,
							""
					);
				} else if (ret == PdfDocument.ERROR_SETTRAILERID) {
				    return ResultDocumentController.Create(
							(IDocument)doc,
							(byte)25,
							ret,
							""
					);
				} else {
					return ResultDocumentController.Create(
							(IDocument)doc,
							(byte)24,
							ret,
							""
					);
				}
			}
		
			// A close failure after a successful save returns code 1 with the close result.
			ret = doc.CloseDocument();
			if (ret < 0) {
				return ResultDocumentController.Create(
						(IDocument)doc,
						(byte)1,
						ret,
						""
				);
			}
			return ResultDocumentController.Create(
					(IDocument)doc,
					(byte)0,
					ret,
					""
			);
		}
		#endregion documentController
	}
}
