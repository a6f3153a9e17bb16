using System;

namespace ACT.XlsBridge
{
    /// <summary>
    /// ComObject を保持するラッパーの基底クラスです。
    /// </summary>
    internal abstract class ComObjectContainer : IDisposable
    {
        /// <summary>
        /// 参照カウント。0 になったときに ComObject を破棄します。
        /// </summary>
        private int referenceCount_ = 1;

        /// <summary>
        /// 破棄済みかどうか。
        /// </summary>
        private bool disposed_ = false;

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="comObject">ラップするCOMオブジェクト。</param>
        protected ComObjectContainer(ComObject comObject)
        {
            ComObject = comObject;
        }

        /// <summary>
        /// ラップしているCOMオブジェクトを取得します。
        /// </summary>
        public ComObject ComObject { get; private set; }

        /// <summary>
        /// 参照カウントを増やします。Dispose は同じ回数だけ呼ばれたときに破棄します。
        /// </summary>
        public void IncrementReferenceCount()
        {
            referenceCount_++;
        }

        #region IDisposable メンバ

        /// <summary>
        /// 参照カウントを減らし、0 になったときに破棄します。
        /// </summary>
        public void Dispose()
        {
            if (disposed_ || --referenceCount_ > 0)
            {
                return;
            }

            Dispose(true);
            disposed_ = true;
        }

        #endregion

        /// <summary>
        /// COMオブジェクトを破棄します。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合はtrue。アンマネージリソースのみ破棄する場合はfalse。</param>
        protected virtual void Dispose(bool disposing)
        {
            ComObject.Dispose();
        }
    }
}
