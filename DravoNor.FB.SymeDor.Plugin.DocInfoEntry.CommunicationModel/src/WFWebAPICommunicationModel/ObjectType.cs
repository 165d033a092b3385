/*
 * COM-visible enum of object kinds numbered privateDrawer = 0 through error = 9 in declaration
 * order; since COM clients see these numbers, inserting a member shifts every later value.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel
{
    [ComVisible(true)]
    public enum ObjectType
    {
        privateDrawer = 0,          //個人フォルダー（マイフォルダー）
        publicDrawer,               //参照フォルダー
        guardedPublicDrawer,        //制限参照フォルダー
        irmPublicDrawer,            //機密情報管理参照フォルダー
        folder,                     //フォルダー
        irmFolder,                  //機密情報管理フォルダー
        document,                   //ドキュメント
        irmDocument,                //機密情報管理ドキュメント
        efsmPublicDrawer,           //証憑管理参照フォルダー
        error,                      //上記以外

    }
}
