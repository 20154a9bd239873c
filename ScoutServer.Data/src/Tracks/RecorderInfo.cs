/*
 * Extends TrackInfo with a recording state and exposes one boolean each for Stopped, Completed and
 * Recording. The constructors forward the track data to TrackInfo and then set the state.
 */
using System.Xml.Serialization;
using System;
using ScoutServer.Data.Databases;

namespace ScoutServer.Data.Tracks
{
    public class RecorderInfo : TrackInfo
    {
		#region PrivateFields

		private RecorderInfoState state;

		#endregion

		#region Public Propeties

        public RecorderInfoState State
        {
			get { return state; }
			set { state = value; }
        }


        public bool IsStopped
        {
            get
            {
                return state == RecorderInfoState.Stopped;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return state == RecorderInfoState.Completed;
            }
        }

        public bool IsRecording
        {
            get
            {
                return state == RecorderInfoState.Recording;
            }
        }


		#endregion

        #region Constructors

        /// <summary>
        /// A parameterless instance starts as Stopped, so IsStopped is true until State is changed.
        /// </summary>
        public RecorderInfo()
        {
            State = RecorderInfoState.Stopped;
        }


        /// <summary>
        /// Unlike the parameterless constructor, these take the state explicitly and leave all
        /// track fields to the TrackInfo constructors they call.
        /// </summary>
        public RecorderInfo(int terminalId, System.Collections.Generic.List<DatabasePack> points, RecorderInfoState state)
		    : base(terminalId, points)
        {
            State = state;
        }


        public RecorderInfo(long id, int terminalId, DateTime recordDay, DateTime begin, DateTime end, long beginIndex, long endIndex, RecorderInfoState state) :
		    base(id, terminalId, recordDay, begin, end, beginIndex, endIndex)
        {
            State = state;
        }


        #endregion


    }
}
