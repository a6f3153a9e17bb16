/*
 * Turns off drag-and-drop on a MainWindow while the object lives and, on Dispose, restores the
 * AllowDrop value it found, so it fits a using block.
 */
namespace ACT.Utilities;

using System;
using MeltaRio.Views;

internal class DropStopper : IDisposable
{
    private readonly MainWindow _window;
    private readonly bool _backup;
    private bool _disposedValue;

    public DropStopper(MainWindow window)
    {
        this._window = window;
        this._backup = this._window.AllowDrop;
        this._window.SetAllowDrop(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposedValue) {
            if (disposing) {
                _window.SetAllowDrop(_backup);
            }
            _disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
