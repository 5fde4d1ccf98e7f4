using System;
using System.Linq;
using MessagePack;

namespace IxvoNo.Catalyst.Interfaces
{
   /// <summary>
   /// This class is used to provide progress updates to a ML model training methodology in the pipeline
   /// </summary>
   [MessagePackObject]
   public class TrainingUpdate
   {
      /// <summary>
      /// The progress from 0 - 1 for the training progress
      /// </summary>
      [Key(0)]
      public float Progress { get; set; } = 0;
      /// <summary>
      /// The epoch of the training progress
      /// </summary>
      [Key(1)]
      public float Epoch { get; set; } = 0;
      /// <summary>
      /// The loss value from the training update (depends on loss function on model implementation)
      /// </summary>
      [Key(2)]
      public float Loss { get; set; } = 0;
      /// <summary>
      /// The items per second being trained in this update set
      /// </summary>
      [Key(3)]
      public float ItemsPerSecond { get; set; } = 0;
      /// <summary>
      /// The time elapsed of the training run for the current update
      /// </summary>
      [Key(4)]
      public TimeSpan ElapsedTime { get; set; }
   }
}
