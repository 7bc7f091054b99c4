using System;

namespace ixvoTra.Common
{
   /// <summary>
   /// Multi Thread Counter
   /// </summary>
   public class MTCounter
   {
      /// <summary>
      /// Every read and write goes through the lock on _OBJ. Interlocked.Increment wraps from
      /// Int64.MaxValue to Int64.MinValue.
      /// </summary>
      private Int64	_Counter;
      private object _OBJ=null;

      /// <summary>
      /// Initializes a new Counter instance 
      /// </summary>
      public MTCounter()
      {
         _Counter=0;
         _OBJ = new object();
      }
		
      /// <summary>
      /// Get the current value
      /// </summary>
      /// <returns>current value</returns>
      public Int64 GetCurrent()
      {
         long _current;
         lock (_OBJ)
         {
            _current = _Counter;
         }

         return  _current;
      }
      /// <summary>
      /// Get the next value and increse it
      /// </summary>
      /// <returns>Current value</returns>
      public Int64 GetCurrentAndIncrement()
      {
         // Returns the value before the increment: starting from 0, the first call gives 0 and
         // leaves the counter at 1.
         long _current,_out;

         lock (_OBJ)
         {
            _current=0;
            _current =_Counter;
            System.Threading.Interlocked.Increment(  ref _Counter);
            _out=_current;
         }

         return  _out;
      }
		
      /// <summary>
      /// Get the next value
      /// </summary>
      public Int64 GetNext()
      {
         // Returns the value after the increment: starting from 0, the first call gives 1.
         long _out;

         lock (_OBJ)
         {
            System.Threading.Interlocked.Increment( ref _Counter);
            _out=  _Counter;
         }

         return  _out;
      }
      /// <summary>
      /// Increment the counter
      /// </summary>
      public void Increment()
      {
         lock (_OBJ)
         {
            System.Threading.Interlocked.Increment(ref _Counter);
         }
      }
      /// <summary>
      /// reset the counter
      /// </summary>
      public void Reset()
      {
         lock (_OBJ)
         {
            _Counter=0;
         }
      }
   }
}
