/*
 * Manages one asynchronous TCP client connection whose socket work runs on callback threads while
 * the caller polls for results. Connect or RetryConnect tears down earlier attempts, then starts
 * BeginConnect plus a watchdog thread that abandons the attempt after five seconds.
 * OnConnectResult sets the stage to Connected and starts a receive loop. OnReceive hands bytes to
 * ProcessBuffer, which splits them into packets framed by a two-byte length and queues them in
 * mIn. ReceivePacket reads mIn, which also gets error and close notices built by createRIP.
 * SendPacket queues into mOut, and OnSend sends one buffer at a time. Changes to mIn, mOut and
 * mConnecting happen under each object's own lock.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using System.Net.NetworkInformation;
using Zero.TelnoLio.Base;

namespace Zero.TelnoLio.Base
{
    public class SNTcpProtocol
	{
		public delegate void OnConnectedCallback();
		public delegate void OnClosedCallback();
		public delegate void ConnectFailCallback();

		/// <summary>
		/// Builds the status packets (close notices and errors) that go into mIn; while it is null,
		/// those notices are not queued.
		/// </summary>
		public static CreateRespondInfoPacket createRIP  = null;

		private Stage mStage = Stage.NotConnected;
		public OnConnectedCallback onConnectedCB;       // 建立连接
		public OnClosedCallback onClosedCB;             // 关闭连接
		public ConnectFailCallback connectFailCB;       // 连接失败
		/// <summary>
		/// mIn holds finished incoming packets and status notices for ReceivePacket; mOut holds
		/// outgoing buffers, and its head is the one being sent.
		/// </summary>
		Queue<SNBuffer> mIn  = new Queue<SNBuffer>();
		Queue<SNBuffer> mOut = new Queue<SNBuffer>();
		/// <summary>
		/// Each BeginReceive fills this scratch array, and ProcessBuffer copies its bytes out
		/// before the next receive is issued.
		/// </summary>
		byte[] mTemp = new byte[BUFFER_MAX_LEN];
		/// <summary>
		/// Sockets whose connect is still pending; the last element is the newest attempt, which
		/// CancelConnect uses to tell a stale timeout from the live one.
		/// </summary>
		SNList<Socket> mConnecting = new SNList<Socket>();

		private IPEndPoint mTcpEndPoint;
		private SNBuffer mReceiveBuffer;
		/// <summary>
		/// mExpected is the payload length of the packet being assembled, where 0 means its header
		/// is not read yet; mOffset is where that packet's two-byte header starts in
		/// mReceiveBuffer.
		/// </summary>
		private int mExpected = 0;
		private int mOffset = 0;
		private Socket mSocket;
		private bool mNoDelay;
		public long timeoutTime = CONNECTED_TIMEOUT;//当大于20秒还没有收到服务器确认包的话就认为掉线

		private const long CONNECTED_TIMEOUT = 20000;
		private const long BUFFER_MAX_LEN = 8192;
		public enum Stage
		{
			NotConnected    = 0,
			Connecting      = 1,
			Verifying       = 2,
			Connected       = 3,
		};

		public enum RespondInfoType
		{
			RIT_CLOSE_NOTIFY,               // 关闭 通知客户断线时
			RIT_INTER_ERROR,                // socket内部错误   
			RIT_CUSTOM,                     // 自定义
		};
		// 当前连接阶段
		public Stage stage { get { return mStage; } }

		// TCP连接是否已经建立
		public bool isConnected { get { return mStage == Stage.Connected && (mSocket != null) && mSocket.Connected; } }
		// 判断Socket连接是否有效
		public bool isSocketConnected { get {  return (mSocket != null) &&  mSocket.Connected;  } }

		/// <summary>
		/// Reads the pending count without taking the mConnecting lock.
		/// </summary>
		public bool isTryingToConnect { get { return mConnecting.size != 0; } }
		public bool noDelay
		{
			get
			{
				return mNoDelay;
			}
			set
			{
				// The socket is touched only when the value changes, and mSocket must exist at
				// that moment.
				if (mNoDelay != value)
				{
					mNoDelay = value;
					mSocket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, mNoDelay);
				}
			}
		}
		// 远端IP地址
		public string address
		{
			get
			{
				// IPEndPoint.ToString gives the "address:port" text.
				return mTcpEndPoint != null ? mTcpEndPoint.ToString() : "0.0.0.0:0";
			}
		}
		// 远程端口
		public int port
		{
			get
			{
				return mTcpEndPoint != null ? mTcpEndPoint.Port : 0; 
			}
		}
		/// <summary>
		/// Starts connecting to the specified location.
		/// </summary>
		public void Connect(IPEndPoint ip)
		{
			// Disconnect closes pending attempts and the active socket. Recycling both queues
			// afterward drops packets left from the old connection, including any close notice
			// that Disconnect just queued.
			Disconnect();
			lock (mIn)  SNBuffer.Recycle(mIn);
			lock (mOut) SNBuffer.Recycle(mOut);
			mTcpEndPoint = ip;

			ConnectToTcpEndPoint();
		}

		// <summary>
		/// Retry the connection.
		/// </summary>
		public void RetryConnect()
		{
			// Reuses the stored mTcpEndPoint, which StartReceiving replaces with the socket's
			// RemoteEndPoint after a successful connect.
			Disconnect();
			lock (mIn)  SNBuffer.Recycle(mIn);
			lock (mOut) SNBuffer.Recycle(mOut);
			ConnectToTcpEndPoint();
		}

		/// <summary>
		/// Returns true once the attempt has started, not once it has connected; the outcome
		/// arrives later through OnConnectResult or CancelConnect.
		/// </summary>
		private bool ConnectToTcpEndPoint()
		{
			if (mTcpEndPoint != null)
			{
				mStage = Stage.Connecting;
				try
				{
					lock (mConnecting)
					{
						mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
						mConnecting.Add(mSocket);
					}	
					var async = mSocket.BeginConnect(mTcpEndPoint, OnConnectResult, mSocket);


					// Each attempt gets its own thread that blocks on the async handle for up to
					// CONNECTING_TIMEOUT.
					Thread thread = new Thread(CancelConnect);
					thread.Start(async);
					return true;
				}
				catch (Exception ex)
				{
					RespondWithError(ex);
				}
			}
			else
			{
				RespondWithError("Unable to resolve the specified address");
			}
			return false;
		}

		private const int CONNECTING_TIMEOUT = 5 * 1000;
		/// <summary>
		/// 当连接超过5秒钟未回复时的策略
		/// </summary>
		/// <param name="obj"></param>
		private void CancelConnect(object obj)
		{
			var async=(IAsyncResult)obj;
			if (async != null)
			{
				// WaitOne returns false only if the handle is still unsignalled after 5000 ms; any
				// completed connect, whether it worked or failed, signals it, and the thread exits
				// without acting.
				if (!async.AsyncWaitHandle.WaitOne(CONNECTING_TIMEOUT, true))
				{
					try
					{
						var socket = (Socket)async.AsyncState;
						if (socket != null)
						{
							socket.Close();
							lock (mConnecting)
							{
								// Only the newest attempt reports failure and closes the
								// connection; an older socket replaced by a reconnect is just
								// closed and removed, so it cannot tear down the newer one.
								if (mConnecting.size > 0 && mConnecting[mConnecting.size - 1] == socket)
								{
									mSocket = null;
									RespondWithError("Unable to connect");
									Close(false);
								}	
								mConnecting.Remove(socket);
							}
						}
					}
					catch (Exception innerEx)
					{
						Logger.Warning("[SN] CancelConnect Exception:{0}", innerEx.ToString());
					}                    
				}
			}
		}
		// 连接结果 放入子进程中去 
		private void OnConnectResult(IAsyncResult result)
		{
			var socket = (Socket)result.AsyncState;
			if (socket == null)
				return;

			// Completions from sockets that are no longer mSocket skip every state change and are
			// only removed from mConnecting.
			if (mSocket != null && socket == mSocket )
			{
				bool isSuccessful = true;
				string error = "Failed to connect";
				// Try to end the connection
				try { socket.EndConnect(result); }
				catch (Exception ex)
				{
					if (socket == mSocket)
					{
						mSocket = null;
					}
					socket.Close();
					error = ex.Message;
					isSuccessful = false;
				}
				// If the connection succeeded
				if (isSuccessful)
				{
					mStage = Stage.Connected;
					if (onConnectedCB != null)
						onConnectedCB();
					// onConnectedCB runs on the callback thread before the first receive is
					// posted.
					StartReceiving();
				}
				else
				{
					RespondWithError(error);
					Close(false);
				}
			}
			lock (mConnecting)
			{
				mConnecting.Remove(socket);
			}
		}

		// <summary>
		/// Disconnect immediately.
		/// </summary>
		public void Disconnect()
		{
			Disconnect(false);
		}

		/// <summary>
		/// Disconnect, optionally queueing a close notification packet.
		/// </summary>
		public void Disconnect(bool notify)
		{
			try
			{
				lock (mConnecting)
				{
					int count = mConnecting.size;

					// Closes pending attempts from newest to oldest and empties the list.
					while (count > 0)
					{
						var socket = mConnecting[--count];
						mConnecting.RemoveAt(count);
						if (socket != null)
							socket.Close();
					}
				}

				// notify is forced true while the socket is still connected, so dropping a live
				// link queues a close notice whenever createRIP is set.
				if (mSocket != null)
					Close(notify || mSocket.Connected);
			} 
			catch(Exception e)
			{
				// If teardown throws, the pending list and socket reference are still cleared, so
				// the next Connect starts empty.
				Logger.Warning("[SN] Disconnect ex:{0}", e.ToString());
				lock (mConnecting)
				    mConnecting.Clear();
				mSocket = null;
			}

		}

		/// <summary>
		/// Close the connection.
		/// </summary>
		public void Close(bool notify)
		{
			// Holding the mOut lock for the whole teardown keeps it from interleaving with queue
			// work in SendPacket or OnSend; the inner lock on mOut is re-entrant for the same
			// thread.
			lock (mOut)
			{
				CloseNotThreadSafe(notify);
			}
		}

		/// <summary>
		/// This should only be called from network thread
		/// </summary>
		private void CloseNotThreadSafe(bool notify)
		{
			lock (mOut)  SNBuffer.Recycle(mOut);
			mStage = Stage.NotConnected;

			if (mSocket != null)
			{
				try
				{	
					// 设置为不能通信
					if (mSocket.Connected)
					{
						mSocket.Shutdown(SocketShutdown.Both);
					}
					mSocket.Close();
				}
				catch(Exception e)
				{
					Logger.Warning("[SN] CloseNotThreadSafe ex:{0}", e.ToString());
				}
				mSocket = null;
				// The notice is queued only when a socket existed, so repeated Close calls add at
				// most one notice.
				if (notify && createRIP != null)
				{
					SNBuffer buffer = createRIP((int)RespondInfoType.RIT_CLOSE_NOTIFY, "Notify Close");
					lock (mIn)
					    mIn.Enqueue(buffer);
				}
			}

			// A half-assembled incoming packet is discarded, so the next connection starts its
			// framing fresh.
			if (mReceiveBuffer != null)
			{
				mReceiveBuffer.Recycle();
				mReceiveBuffer = null;
			}

			// onClosedCB fires on every Close, even when no socket was open.
			if (onClosedCB != null) 
				onClosedCB();
		}
		public void SendPacket(SNBuffer buffer)
		{
			buffer.MarkAsUsed();

			// Without a connected socket, the buffer is recycled and the packet is dropped with
			// only a log line.
			if (mSocket != null && mSocket.Connected)
			{
				buffer.BeginReading();

				lock (mOut)
				{ 
					mOut.Enqueue(buffer);

					// A send starts here only when the queue was empty; otherwise OnSend reaches
					// this buffer after the ones ahead of it, so writes never overlap and keep
					// their order.
					if (mOut.Count == 1)
					{
						try
						{
							mSocket.BeginSend(buffer.buffer, buffer.position, buffer.size, SocketFlags.None, OnSend, buffer);
						}
						catch (Exception ex)
						{
							RespondWithError(ex);
							CloseNotThreadSafe(false);
						}
					}
				}
			}
			else
			{
				Logger.Info("[SN] No valid socket");
				buffer.Recycle();
			}
		}

		private void OnSend(IAsyncResult result)
		{
			// Completions that arrive after a close are ignored.
			if (mStage == Stage.NotConnected)
			{
				Logger.Warning("Already NotConnected, But Now State Can Send Data");
				return;
			}
			int bytes;
			try
			{
				bytes = mSocket.EndSend(result);
				SNBuffer buffer = (SNBuffer)result.AsyncState;

				// On a partial write, position moves past the bytes already sent and the rest is
				// resent, with the buffer staying at the head of mOut.
				if (bytes < buffer.size)
				{
					// Didn't send the whole packet -- continue sending it
					try
					{
						buffer.position += bytes;
						mSocket.BeginSend(buffer.buffer, buffer.position, buffer.size, SocketFlags.None, OnSend, buffer);
						return;
					}
					catch (Exception ex)
					{
						RespondWithError(ex);
						CloseNotThreadSafe(false);
					}
				}

				// Sent successfully
				lock (mOut)
				{
					// Recycle the buffer
					SNBuffer buf = (mOut.Count != 0) ? mOut.Dequeue() : null;
					if (buf != null) buf.Recycle();
					// If there is something to be sent, let's send it
					if (bytes > 0 && (mSocket != null) && mSocket.Connected)
					{
						if (mOut.Count != 0)
						{
							try
							{
								
								SNBuffer next = mOut.Peek();
								mSocket.BeginSend(next.buffer, next.position, next.size, SocketFlags.None, OnSend, next);
							}
							catch (Exception ex)
							{
								RespondWithError(ex);
								CloseNotThreadSafe(false);
							}
						}
					}
				
					else
					{
						// We weren't able to send all the data -- close the connection
						CloseNotThreadSafe(true);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from EndSend closes the connection with a notice and then reports
				// the error.
				bytes = 0;
				Close(true);
				RespondWithError(ex);
			}
		}

		// Starts asynchronous receive
		void StartReceiving()
		{
			Logger.Assert(mSocket != null && mSocket.Connected);

			try { 
				// Replaces the stored endpoint with the remote endpoint the socket actually
				// reached.
				mTcpEndPoint = ((IPEndPoint)mSocket.RemoteEndPoint);
				mSocket.BeginReceive(mTemp, 0, mTemp.Length, SocketFlags.None, OnReceive, mSocket); 
			}
			catch (Exception ex) 
			{
				// A SocketException skips the error notice and connectFailCB, but Disconnect(true)
				// still queues a close notice.
				if (ex is SocketException)
				{/* do not report this error since we closed it */}
				else
				{
					RespondWithError(ex);
				}
				Disconnect(true);
			}
		}

		/// <summary>
		/// Read the next incoming buffer, if any.
		/// </summary>
		public bool ReceivePacket (out SNBuffer buffer)
		{
			lock (mIn)
			{
				// Never blocks; when nothing is queued it returns false at once with buffer set to
				// null.
				if (mIn.Count != 0)
				{
					buffer = mIn.Dequeue();
					return (buffer != null);
				}
			}
			buffer = null;
			return false;
		}

		/// <summary>
		/// Process the received buffer. It can contain more than one packet.
		/// </summary>
		void OnReceive(IAsyncResult result)
		{
			// Exit immediately if we are not connected
			if (mStage == Stage.NotConnected) return;

			int bytes = 0;
			var socket = (Socket)result.AsyncState;
            try { 
				bytes = socket.EndReceive(result);                 

			    // Data from an older socket is dropped after EndReceive so it cannot enter the
			    // current stream.
			    if (socket == mSocket) { }
			    else return;
		    }
            catch (Exception ex)
            {
                // 这里可能存在 内部socket异常： An existing connection was forcibly closed by the remote host！ 
                if (socket != mSocket)
                {
                    return;
                }

			    RespondWithError(ex);
			    Disconnect(true);
			    return;
		    }

			// If we aren't closed
			if (bytes != 0)
			{
				if (ProcessBuffer(bytes))
				{
					// Checked again because a close may have happened while the bytes were being
					// processed.
					if (mStage == Stage.NotConnected) return;

					// Continue receiving
					try
					{
						mSocket.BeginReceive(mTemp, 0, mTemp.Length, SocketFlags.None, OnReceive, mSocket);
					}
					catch (Exception ex)
					{	
						RespondWithError(ex);
						Close(false);
					}
				}
				else
				{
					Close(true);
				}
			}
			else Close(true);
		}

		private bool ProcessBuffer(int bytes)
		{
			// A fresh buffer starts a new stream, so both counters reset; otherwise the new bytes
			// are appended after the leftovers.
			if (mReceiveBuffer == null)
			{
				mReceiveBuffer = SNBuffer.Create();
				
				// 写入数据buffer
				mReceiveBuffer.BeginWriting(false).Write(mTemp, 0, bytes);
				
				mExpected = 0;
				mOffset = 0;
			}
			else
			{
				// 如果不为空则开始写入数据
				mReceiveBuffer.BeginWriting(true).Write(mTemp, 0, bytes);
			}

			// 缓存数据
			int available = mReceiveBuffer.size - mOffset;
			// The loop stops when less than a header remains or the current packet is incomplete;
			// the leftover bytes, mOffset and mExpected carry over, and the next receive appends
			// to them.
			while (available >= 2)
			{
				// 计算尺寸
				if (mExpected == 0)
				{
					// The assertion keeps the length within 0 to 65535, the range of the two-byte
					// header.
					mExpected = mReceiveBuffer.PeekPacketSize(mOffset);
					Logger.Assert(mExpected >= 0 && mExpected <= ushort.MaxValue, "mExpected:{0}", mExpected);
				}

				// 减去包头
				available -= 2;

				// 如果不需要缓存直接提交数据
				if (available == mExpected)
				{
					// Exact fit: the whole buffer is handed off, reading starts after the header,
					// and the next receive begins a new buffer. For example, with a header value
					// of 10 and 12 bytes left, available becomes 10.
					mReceiveBuffer.BeginReading(mOffset + 2);
					lock (mIn) mIn.Enqueue(mReceiveBuffer);
					mReceiveBuffer = null;
					mExpected = 0;
					mOffset = 0;
					break;
				}

					// Extra data present in the buffer
				if (available > mExpected)
				{
					// Surplus data: one packet of mExpected+2 bytes is copied into its own buffer.
					// With 30 bytes available and mExpected of 10, 12 bytes are copied, available
					// drops to 18, and mOffset advances by 12 to the next header.
					int mark = mExpected + 2;

					// Store the extra buffer
					SNBuffer extra = SNBuffer.Create();
					extra.BeginWriting(false).Write(mReceiveBuffer.buffer, mOffset, mark);
					extra.BeginReading(2);
					lock (mIn) mIn.Enqueue(extra);

					available -= mExpected;
					mOffset += mark;

					// Reset the next expected size, as it's now unknown
					mExpected = 0;
				}
				else break;
			}
			return true;
		}

		/// <summary>
		/// Respond with some info about the connection: a closure, or an error.
		/// </summary>
		public void RespondInfo(int type, string info)
		{
			// Public, so callers can add notices such as RIT_CUSTOM to the same queue as packets;
			// a null from the factory adds nothing.
			if (createRIP != null)
			{
				SNBuffer buffer = createRIP(type, info);
				if (buffer != null)
				{
					lock (mIn) mIn.Enqueue(buffer);
				}
			}
		}

		/// <summary>
		/// Respond with an error.
		/// </summary>
		void RespondWithError(Exception ex)
		{
			RespondWithError(ex.Message);
		}

		void RespondWithError(string error)
		{
            // The error reaches the caller both as a queued RIT_INTER_ERROR notice and through
            // connectFailCB, which runs on whatever thread hit the error.
            Logger.Info("[SN] RespondWithError ex:{0}", error);
            // connectFailCB runs for every error, not only for failed connects.
            RespondInfo((int)RespondInfoType.RIT_INTER_ERROR, error);

            if (connectFailCB != null) connectFailCB();
		}

		/// <summary>
		/// Takes a RespondInfoType value as an int plus text and returns the buffer to queue;
		/// RespondInfo skips a null result, but CloseNotThreadSafe enqueues whatever comes back.
		/// </summary>
		public delegate SNBuffer CreateRespondInfoPacket(int type, string info);
	}	
}
