using System;
using System.Windows;

namespace MeltaRio
{
    /// <summary>
    /// 進捗を更新するデリゲート
    /// </summary>
    /// <param name="count">登録件数</param>
    /// <param name="currentPos">現在位置</param>
    /// <param name="message">表示メッセージ</param>
    /// <param name="showCancelAlert">キャンセルアラート表示フラグ</param>
    /// <returns>処理結果</returns>
    public delegate bool UpdateProgressCallback(int count, int currentPos, string message, bool showCancelAlert);

    /// <summary>
    /// タスクの進捗を更新するデリゲート
    /// </summary>
    /// <param name="count">登録件数</param>
    /// <param name="currentPos">現在位置</param>
    /// <param name="message">表示メッセージ</param>
    /// <param name="restTime">残り時間</param>
    /// <param name="showCancelAlert">キャンセルアラート表示フラグ</param>
    /// <returns>処理結果</returns>
    public delegate bool UpdateTaskProgressCallback(int count, int currentPos, string message, string restTime, bool showCancelAlert);

    /// <summary>
    /// 別スレッドからメッセージボックスを表示するデリゲート
    /// </summary>
    /// <param name="showFormFunc">メッセージボックスを表示する処理</param>
    /// <returns>メッセージボックスの結果</returns>
    public delegate MessageBoxResult ShowMessageBoxCallback(Func<MessageBoxResult> showFormFunc);
}
