/*
 * Provides the base for network back ends that put the player into a game lobby. Each create or
 * join call stores one completion callback, and RaiseOnEnterToLobby later reports success or
 * failure through it. The lifecycle hooks are empty virtuals for subclasses to override.
 */
using UnityEngine;
using System;
using MiniJSON;

namespace Tag.Carrom
{
    public class BaseNetwork : MonoBehaviour
    {
        /// <summary>
        /// Holds only the most recent callback, so a second create or join call before the lobby
        /// result replaces the first, and this class never invokes the earlier one.
        /// </summary>
        private Action<bool> onEnterToLobby;

        internal string lastError;

        /// <summary>
        /// The friend, private-room and create-or-join requests set this true, but OnCreateGame and
        /// OnJoinGame do not. A failed lobby entry or a back press while finding clears it.
        /// </summary>
        protected bool isJoining;

        public virtual void OnNetworkSet()
        {
            
        }

        public virtual void OnCreateGame(string roomName, Action<bool> onEnterToLobby)
        {
            this.onEnterToLobby = onEnterToLobby;
        }

        public virtual void OnJoinGame(Action<bool> onEnterToLobby)
        {
            this.onEnterToLobby = onEnterToLobby;
        }

        public virtual void CreateGameForPlayWithFriend(Action<bool> onEnterToLobby)
        {
            this.isJoining = true;
            this.onEnterToLobby = onEnterToLobby;
        }

        public virtual void JoinGameForPlayWithFriend(Action<bool> onEnterToLobby)
        {
            this.isJoining = true;
            this.onEnterToLobby = onEnterToLobby;
        }

        public virtual void CreateGameForPrivateRoom(Action<bool> onEnterToLobby)
        {
            this.isJoining = true;
            this.onEnterToLobby = onEnterToLobby;
        }

        public virtual void JoinGameForPrivateRoom(Action<bool> onEnterToLobby)
        {
            this.isJoining = true;
            this.onEnterToLobby = onEnterToLobby;
        }

        public virtual void CreateOrJoinGame(Action<bool> onEnterToLobby)
        {
            this.isJoining = true;
            this.onEnterToLobby = onEnterToLobby;
        }

        public virtual void OnReadyToLoadGameplayScene()
        {

        }

        public virtual void OnReadyToStartGame()
        {

        }

        public virtual void OnBackToHome()
        {

        }

        public virtual void OnBackWhileFinding()
        {
            this.isJoining = false;
        }

        /// <summary>
        /// A null callback is skipped, so raising before any request only clears the flag on
        /// failure.
        /// </summary>
        public virtual void RaiseOnEnterToLobby(bool isSuccess)
        {
            if (!isSuccess)
                this.isJoining = false;
            if (onEnterToLobby != null)
                onEnterToLobby(isSuccess);
        }
    }
}
