/*
 * Base for server-side exceptions that keeps its own copy of the message. Equality and hash depend
 * only on that message, not on the concrete type.
 */
using System;

namespace com.obrovan.dweb.io
{
	public abstract class AbstractServerDataException : Exception, DWebExternalizable
	{
		public const String MESSAGE = "message";

		private String m_message;

		public AbstractServerDataException(){}

		public AbstractServerDataException(String message) : base (message) {
			m_message = message;
		}

		/// <summary>
		/// Hides Exception.Message. The parameterless constructor leaves this null, while the base
		/// message keeps its default.
		/// </summary>
		public String Message {
			get { return m_message; }
			internal set { m_message = value; }
		}
		
		
		/// <summary>
		/// Two instances of different subclasses with equal messages, or both null, count as equal.
		/// GetHashCode matches this by hashing only the message.
		/// </summary>
		override public bool Equals(object obj){
			if (obj is AbstractServerDataException){
				AbstractServerDataException e = (AbstractServerDataException) obj;
				
				if (m_message != null){
					return m_message.Equals(e.m_message);
				} else {
					return e.m_message == null;
				}
			}
			return false;
		}
		
		override public int GetHashCode(){
			return m_message != null ? m_message.GetHashCode() : 0;
		}
	}
}
