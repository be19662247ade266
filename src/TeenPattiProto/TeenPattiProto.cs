/*
 * Serializable data classes, one for each TeenPattiProto message named in the comment above it.
 * Each holds public fields only and has no behaviour. SC_SUBS_GAME_RECORD nests an array of
 * PlayerGameRecord entries, and SC_SUBS_GAME_CONCLUDE nests an array of ScoreInfo entries.
 * Compiler warning 0109, about a needless new modifier on a member, is turned off for the whole
 * file.
 */
#pragma warning disable 0109
using System;

namespace TeenPattiProto {

    // message: TeenPattiProto.PlayerGameRecord
    [Serializable]
    public class PlayerGameRecord {

        public int chair;
        public int score;
        public int thirdCount;
    }

    // message: TeenPattiProto.SC_SUBS_GAME_RECORD
    [Serializable]
    public class SC_SUBS_GAME_RECORD {

        public PlayerGameRecord[] szRecordList;
    }

    // message: TeenPattiProto.SC_SUBS_GAME_TURNNOTIFY
    [Serializable]
    public class SC_SUBS_GAME_TURNNOTIFY {

        public int chair;
        public int time;
        public int stake;
        public bool canAddStake;
        public bool forceSee;
        public int[] cardList;
    }

    // message: TeenPattiProto.CS_SUBS_GAME_CHANGESTAKE
    [Serializable]
    public class CS_SUBS_GAME_CHANGESTAKE {

        public bool isAdd;
    }

    // message: TeenPattiProto.SC_SUBS_GAME_CHANGESTAKE
    [Serializable]
    public class SC_SUBS_GAME_CHANGESTAKE {

        public int newStake;
        public bool canAddStake;
        public bool canSubStake;
    }

    // message: TeenPattiProto.SC_SUBS_GAME_CONCLUDE
    [Serializable]
    public class SC_SUBS_GAME_CONCLUDE {

        public int winScore;
        public int winchair;
        public int winType;
        public ScoreInfo[] scoreList;
    }

}
