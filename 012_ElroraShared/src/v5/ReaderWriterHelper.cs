/*
 * Acquires a reader or writer lock on construction and releases it in Dispose, so a using block
 * bounds the lock. Upgrade and Downgrade switch between reader and writer through the saved
 * LockCookie.
 */
using System;
using System.Threading;

namespace Elrora.Shared.v5
{
	/// <summary>
	/// Used to simplify Reader and Writer locks by removing them from a lexical scope.
	/// </summary>
	public class ReaderWriterHelper : IDisposable
	{
		private readonly ReaderWriterLock _lock;
		private bool _upgraded;
		private LockCookie _cookie;

		public ReaderWriterHelper( ReaderWriterLock rwLock, int timeout )
			: this( rwLock, timeout, false )
		{
		}

		public ReaderWriterHelper( ReaderWriterLock rwLock, int timeout, bool writeLocked )
		{
			_lock = rwLock;
			if ( writeLocked )
				_lock.AcquireWriterLock( timeout );
			else
				_lock.AcquireReaderLock( timeout );
		}

		/// <summary>
		/// A timeout of -1 waits indefinitely.
		/// </summary>
		public ReaderWriterHelper( ReaderWriterLock rwLock )
			: this( rwLock, -1, false )
		{
		}

		public ReaderWriterHelper( ReaderWriterLock rwLock, bool writeLocked )
			: this( rwLock, -1, writeLocked )
		{
		}

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			// An upgraded lock is first downgraded, and the else branch then releases the reader
			// lock. A lock taken with writeLocked is released as a writer.
			if ( _upgraded )
				_lock.DowngradeFromWriterLock( ref _cookie );
			if ( _lock.IsWriterLockHeld )
				_lock.ReleaseWriterLock();
			else
				_lock.ReleaseReaderLock();
		}

		#endregion

		public void Upgrade( int timeout )
		{
			// A helper already holding the writer lock never takes a cookie, so Downgrade leaves
			// it alone.
			if ( _upgraded || _lock.IsWriterLockHeld )
				return;

			_cookie = _lock.UpgradeToWriterLock( timeout );
			_upgraded = true;
		}


		public void Upgrade()
		{
			Upgrade( -1 );
		}

		public void Downgrade()
		{
			if ( !_upgraded )
				return;

			_lock.DowngradeFromWriterLock( ref _cookie );
			_upgraded = false;
		}
	}
}
