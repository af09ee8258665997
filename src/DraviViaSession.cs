using System;
using System.Linq;
using System.Threading.Tasks;

namespace ExcelToTally
{
    /// <summary>
    /// Signs a user in to Dravivia and keeps their session refreshed.
    /// 
    /// Calling a protected endpoint goes through ExecuteAsync, which makes
    /// sure there is an access token first and retries automatically
    /// once if a call comes back with an expired session.
    /// </summary>
    public class DraviViaSession
    {
        #region  Dravivia  -  session and token management
        /// <summary>
        /// There is a single shared session for the whole application. All refreshes go through
        /// this one instance's lock.
        /// </summary>
        public static DraviViaSession Current { get; } = new DraviViaSession();

        public DraviViaUser User { get; private set; }
        public DraviViaCreditBalance Credits { get; private set; }
        public DraviViaExcelCapability ExcelCapability { get; private set; }

        public bool IsAuthenticated => !string.IsNullOrEmpty(_accessToken) && User != null;

        // True when a saved sign-in with a refresh token or a device token exists
        // on this computer, even if it could not be used just now (offline / error).
        public bool HasStoredLogin
        {
            get
            {
                DraviViaStoredLogin storedLogin = DraviViaLoginStore.Load();
                return storedLogin != null && (!string.IsNullOrEmpty(storedLogin.RefreshToken) || !string.IsNullOrEmpty(storedLogin.DeviceToken));
            }
        }

        // One refresh at a time, shared by every concurrent caller. Without this,
        // two simultaneous 401s each try to refresh, and the second attempt sends
        // the token the first one just rotated out - which the server reads as
        // the stolen-token signal and revokes the whole session.
        private readonly object _refreshLock = new object();
        private Task<bool> _refreshTask;

        public async Task LoginAsync(string emailOrUserId, string password, bool keepSignedIn)
        {
            DraviViaAuthResult authResult = await DraviViaHttp.PostAsync<DraviViaAuthResult>("auth/login", new
            {
                emailOrUserId = emailOrUserId,
                password = password
            });

            if (authResult == null || string.IsNullOrEmpty(authResult.AccessToken))
                throw new DraviViaApiException("Dravivia did not return a valid session. Please try again.");

            _email = emailOrUserId;
            _keepSignedIn = keepSignedIn;
            _accessToken = authResult.AccessToken;
            _refreshToken = authResult.RefreshToken;
            User = authResult.User;

            // The device token is settled before SaveLogin, so the store is written once with the
            // token that was actually issued.
            await UpdateRememberedDeviceAsync();
            UpdateSignedInState();
            SaveLogin();

            // Balances load last and swallow their own errors, so a failure there never undoes a
            // successful sign-in.
            await LoadBalancesAsync();
        }

        private async Task UpdateRememberedDeviceAsync()
        {
            // Any device token this session already holds is revoked on the server before a new
            // one is requested. This keeps a second sign-in on the same computer from leaving the
            // earlier device token active.
            await ForgetDeviceAsync();
            _deviceToken = null;

            // Ask the server to keep this computer signed in. If it accepts, it
            // hands back a long-lived device token which is saved with the login,
            // so the next restart skips the password entirely.
            if (_keepSignedIn)
                _deviceToken = await RequestDeviceTokenAsync();
        }

        private async Task EnsureDeviceTokenAsync()
        {
            // Nothing happens when the user did not choose to stay signed in, or when a device
            // token is already held. A refresh therefore never asks for a second device token.
            if (!_keepSignedIn || !string.IsNullOrEmpty(_deviceToken))
                return;

            _deviceToken = await RequestDeviceTokenAsync();
        }

        private async Task<string> RequestDeviceTokenAsync()
        {
            try
            {
                DraviViaRememberedDevice rememberedDevice = await DraviViaHttp.PostAsync<DraviViaRememberedDevice>("auth/remember-device", new { }, _accessToken);
                // A missing response means the computer is not remembered. It is not treated as an
                // error.
                return rememberedDevice == null ? null : rememberedDevice.DeviceToken;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to keep this computer signed in to Dravivia", LogLevel.Warning);
                return null;
            }
        }

        private async Task LoadBalancesAsync()
        {
            await LoadCreditBalanceAsync();
            await LoadExcelCapabilityAsync();
        }

        private async Task LoadCreditBalanceAsync()
        {
            try
            {
                // A null balance here means unknown, not zero. Any failure is logged and leaves
                // Credits null.
                Credits = await DraviViaApiClient.GetCreditBalanceAsync();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to read the Dravivia credit balance", LogLevel.Warning);
                Credits = null;
            }
        }

        private async Task LoadExcelCapabilityAsync()
        {
            try
            {
                ExcelCapability = await DraviViaApiClient.GetExcelCapabilityAsync();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to read the Dravivia Excel file allowance", LogLevel.Warning);
                ExcelCapability = null;
            }
        }

        public async Task RefreshBalancesAsync()
        {
            await LoadBalancesAsync();
        }

        public async Task RefreshUserAsync()
        {
            User = await ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaUser>("auth/me", token));
            UpdateSignedInState();
            await LoadBalancesAsync();
        }

        /// <summary>Signs this computer out - both locally and with the server.</summary>
        public async Task SignOutFromThisComputerAsync()
        {
            await ForgetDeviceAsync();
            // The server-side forget must run before Logout, because Logout clears the device
            // token and access token it needs.
            Logout();
        }

        private async Task ForgetDeviceAsync()
        {
            // The server call needs both tokens. Without either one, only the local sign-out takes
            // place.
            if (string.IsNullOrEmpty(_deviceToken) || string.IsNullOrEmpty(_accessToken))
                return;

            try
            {
                await DraviViaHttp.PostAsync<object>("auth/forget-device", new { deviceToken = _deviceToken }, _accessToken);
            }
            catch (Exception ex)
            {
                // The local logout still happens even if the server call fails,
                // so we just record it and carry on.
                Logger.LogException(ex, "Unable to forget this computer on Dravivia", LogLevel.Warning);
            }
        }

        public void Logout()
        {
            // DraviViaLoginStore.Clear at the end also removes the saved tokens, so a restart
            // does not restore this session.
            _accessToken = null;
            _refreshToken = null;
            _email = null;
            _deviceToken = null;
            _keepSignedIn = false;
            User = null;
            Credits = null;
            ExcelCapability = null;
            UpdateSignedInState();
            DraviViaLoginStore.Clear();
        }

        // Calls an endpoint with the current access token, refreshing it first
        // if it is missing, and retrying once after an expired session.
        public async Task<T> ExecuteAsync<T>(Func<string, Task<T>> apiCall)
        {
            // Only a missing token triggers a refresh up front; an expired one is sent as-is and
            // caught below. If the refresh fails here, the caller gets a session-expired exception
            // without the API call being attempted.
            if (string.IsNullOrEmpty(_accessToken) && !await RefreshSessionAsync())
                throw new DraviViaSessionExpiredException("Please sign in to Dravivia to continue.");

            try
            {
                return await apiCall(_accessToken);
            }
            catch (DraviViaSessionExpiredException)
            {
                if (!await RefreshSessionAsync())
                    throw;

                // The retry happens once only. If the refreshed token is also rejected, the second
                // session-expired exception reaches the caller, and RestoreAsync treats that as a
                // reason to log out.
                return await apiCall(_accessToken);
            }
        }

        // When another caller's refresh is already mid-flight, its task is returned
        // so we wait for its result rather than starting a second refresh of our own.
        private Task<bool> RefreshSessionAsync()
        {
            lock (_refreshLock)
            {
                // A completed task is replaced so that a later expiry starts a new refresh.
                // Reusing a finished task would hand back its old result without calling the
                // server again.
                if (_refreshTask == null || _refreshTask.IsCompleted)
                    _refreshTask = RunRefreshAsync();

                return _refreshTask;
            }
        }

        private async Task<bool> RunRefreshAsync()
        {
            // The refresh token is tried first. A successful rotation keeps the device token for
            // later, rather than spending it.
            if (await TryRefreshTokenAsync())
                return true;

            // No usable refresh token left (it is missing, or it had already
            // been rotated out). Fall back to the long-lived "keep me signed in on
            // this computer" token so the user is not bounced back to the login
            // screen for something that has nothing to do with their typed password.
            return await TryDeviceLoginAsync();
        }

        private async Task<bool> TryRefreshTokenAsync()
        {
            if (string.IsNullOrEmpty(_refreshToken))
                return false;

            try
            {
                DraviViaTokenPair tokenPair = await DraviViaHttp.PostAsync<DraviViaTokenPair>("auth/refresh", new
                {
                    refreshToken = _refreshToken
                });

                if (tokenPair == null || string.IsNullOrEmpty(tokenPair.AccessToken))
                    return false;

                // The server may rotate the refresh token, so the new one replaces the old before
                // anything else. If the returned refresh token is null, the next refresh falls
                // through to the device token.
                _accessToken = tokenPair.AccessToken;
                _refreshToken = tokenPair.RefreshToken;

                // This runs after the new access token is stored, because the remember-device
                // request is sent with _accessToken.
                await EnsureDeviceTokenAsync();
                SaveLogin();
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Dravivia token refresh failed", LogLevel.Warning);
                return false;
            }
        }

        private async Task<bool> TryDeviceLoginAsync()
        {
            if (string.IsNullOrEmpty(_deviceToken))
                return false;

            try
            {
                // No access token is sent, because this call is made exactly when the access token
                // can no longer be used.
                DraviViaAuthResult authResult = await DraviViaHttp.PostAsync<DraviViaAuthResult>("auth/device-login",
                    new { deviceToken = _deviceToken });

                if (authResult == null || string.IsNullOrEmpty(authResult.AccessToken))
                    return false;

                _accessToken = authResult.AccessToken;
                _refreshToken = authResult.RefreshToken;
                User = authResult.User;

                // Write the freshly-rotated refresh token back to the store so a
                // later restart can use it again instead of the device token.
                SaveLogin();
                return true;
            }
            catch (Exception ex)
            {
                // The remembered device was revoked or replaced. Forget it so we do
                // not keep retrying a token that will never work again.
                Logger.LogException(ex, "Dravivia sign-in from this computer failed", LogLevel.Warning);
                // Only the in-memory token is dropped here. The stored copy is overwritten on the
                // next SaveLogin.
                _deviceToken = null;
                return false;
            }
        }

        private void SaveLogin()
        {
            DraviViaLoginStore.Save(new DraviViaStoredLogin
            {
                Email = _email,
                AccessToken = _accessToken,
                RefreshToken = _refreshToken,
                DeviceToken = _keepSignedIn ? _deviceToken : null,
                KeepSignedIn = _keepSignedIn
            });
        }

        public async Task<bool> RestoreAsync()
        {
            DraviViaStoredLogin storedLogin = DraviViaLoginStore.Load();

            // A saved access token alone is not enough to restore the session. Once it expired
            // there would be nothing left to refresh it with.
            if (storedLogin == null || (string.IsNullOrEmpty(storedLogin.RefreshToken) && string.IsNullOrEmpty(storedLogin.DeviceToken)))
                return false;

            _email = storedLogin.Email;
            _deviceToken = storedLogin.DeviceToken;
            _keepSignedIn = storedLogin.KeepSignedIn;

            // Start from the saved tokens; an expired access token is refreshed
            // on the first call.
            _accessToken = storedLogin.AccessToken;
            _refreshToken = storedLogin.RefreshToken;

            try
            {
                // This goes through ExecuteAsync, so an expired saved access token is refreshed,
                // or replaced through the device token, before auth/me is retried.
                await RefreshUserAsync();
                // The result can still be true when only the balance loads failed, because those
                // failures are logged rather than thrown.
                return User != null;
            }
            catch (DraviViaSessionExpiredException)
            {
                // Both the refresh token AND the device token failed - the user
                // really does need to type their password again.
                Logout();
                return false;
            }
            catch (Exception ex)
            {
                // No internet at launch, or Dravivia is momentarily down. Do not
                // sign the user out - they are still signed in, just offline.
                Logger.LogException(ex, "Unable to restore the saved Dravivia session", LogLevel.Warning);
                return false;
            }
            finally
            {
                // This runs on every path, including the offline path where the tokens are kept
                // but User may still be null. In that case the app reports the user as signed out.
                UpdateSignedInState();
            }
        }

        private void UpdateSignedInState() => ValidationManager.SetDraviViaSignedIn(IsAuthenticated);
        #endregion

        // Session state
        private string _accessToken;
        private string _refreshToken;
        private string _email;
        private string _deviceToken;
        private bool _keepSignedIn;
    }
}
