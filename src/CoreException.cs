using System;
using System.Runtime.Serialization;

namespace IAStorHSBSDashboardUI
{
   /// <summary>
   /// Indicates an error condition while interacting with the 
   /// core management service.
   /// </summary>
   [Serializable]
   public class CoreException : Exception
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="CoreException"/> class.
      /// </summary>
      public CoreException()
         : base()
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CoreException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      public CoreException(string message)
         : base(message)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CoreException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="innerException">The inner exception.</param>
      public CoreException(string message, Exception innerException)
         : base(message, innerException)
      {
      }

      /// <summary>
      /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
      /// </summary>
      /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
      /// <exception cref="T:System.ArgumentNullException">The info parameter is null.</exception>
      /// <exception cref="T:System.Security.Permissions.SecurityPermission">The caller does not have the required permission. </exception>
      protected CoreException(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
      }
   }
}
