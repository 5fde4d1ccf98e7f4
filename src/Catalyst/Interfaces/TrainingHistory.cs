using System;
using System.Collections.Generic;
using MessagePack;

namespace IxvoNo.Catalyst.Interfaces
{
   /// <summary>
   /// This class is used to assemble the updates and time spent training a these classifier
   /// </summary>
   [MessagePackObject(keyAsPropertyName: true)]
   public class TrainingHistory
   {
      /// <summary>
      /// Updates collected during training for this classifier
      /// </summary>
      public List<TrainingUpdate> History { get; set; } = new List<TrainingUpdate>();
      /// <summary>
      /// The total elapsed time for the training period
      /// </summary>
      public TimeSpan ElapsedTime { get; set; }
   }
}
