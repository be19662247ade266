/*
 * The calls a game state receives; CStateMachine makes the initialize, update, enter, leave and
 * override ones.
 */
namespace com.CalriTia.StateMachine
{
    public interface IState
    {
        void InitializeState();
        void UninitializeState();
        void UpdateState();
        void OnStateEnter();
        void OnStateLeave();
        void OnStateOverride();
        void OnStateResume();
    }
}
