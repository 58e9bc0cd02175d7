// Small working replacement for Rewired: one player an id, reading the engine stand-in's Input
// through one fixed keyboard and mouse map, by the action ids of src/RewiredConsts/Action.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerHelper players { get; } = new PlayerHelper();

        public class PlayerHelper
        {
            private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId)
            {
                if (!players.TryGetValue(playerId, out var player))
                {
                    players[playerId] = player = new Player();
                }

                return player;
            }
        }
    }

    public class Player
    {
        /// <summary>
        /// Look Horizontal (1) is Mouse X, Look Vertical (0) is Mouse Y inverted so that moving the
        /// mouse up looks up, Move X (3) is D and A, Move Z (4) is W and S.
        /// </summary>
        public float GetAxis(int actionId)
        {
            switch (actionId)
            {
                case 1:
                    return Input.GetAxis("Mouse X");
                case 0:
                    return -Input.GetAxis("Mouse Y");
                case 3:
                    return (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.A) ? 1 : 0);
                case 4:
                    return (Input.GetKey(KeyCode.W) ? 1 : 0) - (Input.GetKey(KeyCode.S) ? 1 : 0);
                default:
                    return 0;
            }
        }

        public bool GetButton(int actionId) => Button(actionId) is KeyCode key && Input.GetKey(key);

        public bool GetButtonDown(int actionId) => Button(actionId) is KeyCode key && Input.GetKeyDown(key);

        /// <summary>
        /// Jump (5) Space, Sprint (6) LeftShift, Use (7) Mouse0, Zoom (8) Mouse1, Crouch (9)
        /// LeftControl, Drop (10) Q.
        /// </summary>
        private static KeyCode? Button(int actionId)
        {
            switch (actionId)
            {
                case 5: return KeyCode.Space;
                case 6: return KeyCode.LeftShift;
                case 7: return KeyCode.Mouse0;
                case 8: return KeyCode.Mouse1;
                case 9: return KeyCode.LeftControl;
                case 10: return KeyCode.Q;
                default: return null;
            }
        }
    }
}

namespace Rewired.Dev
{
    public class ActionIdFieldInfo : Attribute
    {
        public string categoryName { get; set; }
        public string friendlyName { get; set; }
    }

    public class PlayerIdFieldInfo : Attribute
    {
        public string friendlyName { get; set; }
    }
}
