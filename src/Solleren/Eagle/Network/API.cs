/*
 * Sends the invite, pass and serial code requests to the server and turns the replies into typed
 * responses. Each Use* coroutine builds a JSON argument object and steps through PostTextFromWww.
 * That method merges the shared common parameters, signs the form body with HMAC-SHA1 and yields
 * once per frame until the WWW request finishes, capturing either the reply text or the transport
 * error. Transport errors go to the error callback as RESTART; otherwise ParseResponse parses the
 * JSON, logs any server debug message and routes an rpcError block through HandleError, calling
 * success only when none is present. GetTextFromWww is the query-string GET counterpart with the
 * same wait loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using LitJson;
using UnityEngine;

namespace Solleren.Eagle.Network {
    /// <summary>
    /// アプリケーションで利用するAPIクラス
    /// BaseUrlとSessionTokenの設定必須
    /// </summary>
    public partial class API : APIInterface {

        /// <summary>
        /// コードの発行時に入力するコードを利用
        /// </summary>
        /// <returns>レスポンス</returns>
        /// <param name="characterId">ユーザーID</param>
        /// <param name="inviteCode">入力したコード</param>
        /// <param name="success">成功時のコールバック</param>
        /// <param name="error">エラー時のコールバック</param>
        /// <param name="throwIfCancelRequested">キャンセル判定を行うCallback</param>
        /// <param name="reportProgress">通信進捗判定Callback</param>
        public IEnumerator UseInviteCode(int characterId, string inviteCode, Action<UseInviteCodeResponse> success, RpcErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress) {
            // The same request and error flow is repeated in UsePassCode and UseSerialCode; only
            // the path, the code field name and the response type differ.
            const string path = "/codes/invite";
            JsonData args = new JsonData();
            args["characterId"] = characterId;
            args["inviteCode"] = inviteCode;
            // Both start null and are filled by the callbacks passed to PostTextFromWww, which
            // sets exactly one of them once the request finishes, so errorText != null below means
            // a transport failure.
            string text = null;
            string errorText = null;
            // Forwarding each yielded step lets the caller's coroutine runner wait a frame at a
            // time; an exception thrown by throwIfCancelRequested leaves this method before either
            // callback runs.
            foreach (object step in PostTextFromWww(BaseUrl + path, true, args, throwIfCancelRequested, reportProgress,
                x => { text = x; },
                x => { errorText = x; }
            )) {
                yield return step;
            }
            
            // The fallback is chosen after the request so that both the transport error and any
            // error found in ParseResponse go to the same handler.
            if (error == null) {
                error = ErrorHandler;
            }
            if (errorText != null) {
                // Transport failures use code -1; in debug builds the message also carries the
                // URL, the argument JSON (which by now includes the merged common parameters) and
                // the raw WWW error.
                error(RESTART, -1, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else {
                // The parser lambda only runs when the reply has no rpcError, so the fields read
                // here come from a reply the server did not mark as an error.
                ParseResponse("UseInviteCode", text,
                    jsonData => new UseInviteCodeResponse {
                    Success = (bool)jsonData.GetValueOrDefault("success"),
                    AllPresentCount = (int)jsonData.GetValueOrDefault("allPresentCount")
                },
                    success, error);
            }
        }

        /// <summary>
        /// コードの発行時に入力するコードを利用
        /// </summary>
        /// <returns>レスポンス</returns>
        /// <param name="characterId">ユーザーID</param>
        /// <param name="passCode">入力したコード</param>
        /// <param name="success">成功時のコールバック</param>
        public IEnumerator UsePassCode(int characterId, string passCode, Action<UsePassCodeResponse> success) {
            // Overload with no error callback, cancel check or progress report; the null error
            // later falls back to ErrorHandler.
            return UsePassCode(characterId, passCode, success, null, null, null);
        }

        /// <summary>
        /// コードの発行時に入力するコードを利用
        /// </summary>
        /// <returns>レスポンス</returns>
        /// <param name="characterId">ユーザーID</param>
        /// <param name="passCode">入力したコード</param>
        /// <param name="success">成功時のコールバック</param>
        /// <param name="error">エラー時のコールバック</param>
        /// <param name="throwIfCancelRequested">キャンセル判定を行うCallback</param>
        /// <param name="reportProgress">通信進捗判定Callback</param>
        public IEnumerator UsePassCode(int characterId, string passCode, Action<UsePassCodeResponse> success, RpcErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress) {
            const string path = "/codes/passcode";
            JsonData args = new JsonData();
            args["characterId"] = characterId;
            args["passCode"] = passCode;
            string text = null;
            string errorText = null;
            foreach (object step in PostTextFromWww(BaseUrl + path, true, args, throwIfCancelRequested, reportProgress,
                x => { text = x; },
                x => { errorText = x; }
            )) {
                yield return step;
            }
            
            if (error == null) {
                error = ErrorHandler;
            }
            if (errorText != null) {
                error(RESTART, -1, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else {
                ParseResponse("UsePassCode", text,
                    jsonData => new UsePassCodeResponse {
                    Success = (bool)jsonData.GetValueOrDefault("success"),
                    AllPresentCount = (int)jsonData.GetValueOrDefault("allPresentCount")
                },
                    success, error);
            }
        }

        /// <summary>
        /// コードの発行時に入力するコードを利用
        /// </summary>
        /// <returns>レスポンス</returns>
        /// <param name="characterId">ユーザーID</param>
        /// <param name="serialCode">入力したコード</param>
        /// <param name="success">成功時のコールバック</param>
        public IEnumerator UseSerialCode(int characterId, string serialCode, Action<UseSerialCodeResponse> success) {
            // Overload with no error callback, cancel check or progress report; the null error
            // later falls back to ErrorHandler.
            return UseSerialCode(characterId, serialCode, success, null, null, null);
        }

        /// <summary>
        /// コードの発行時に入力するコードを利用
        /// </summary>
        /// <returns>レスポンス</returns>
        /// <param name="characterId">ユーザーID</param>
        /// <param name="serialCode">入力したコード</param>
        /// <param name="success">成功時のコールバック</param>
        /// <param name="error">エラー時のコールバック</param>
        /// <param name="throwIfCancelRequested">キャンセル判定を行うCallback</param>
        /// <param name="reportProgress">通信進捗判定Callback</param>
        public IEnumerator UseSerialCode(int characterId, string serialCode, Action<UseSerialCodeResponse> success, RpcErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress) {
            const string path = "/codes/serial";
            JsonData args = new JsonData();
            args["characterId"] = characterId;
            args["serialCode"] = serialCode;
            string text = null;
            string errorText = null;
            foreach (object step in PostTextFromWww(BaseUrl + path, true, args, throwIfCancelRequested, reportProgress,
                x => { text = x; },
                x => { errorText = x; }
            )) {
                yield return step;
            }
            
            if (error == null) {
                error = ErrorHandler;
            }
            if (errorText != null) {
                error(RESTART, -1, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else {
                ParseResponse("UseSerialCode", text,
                    jsonData => new UseSerialCodeResponse {
                    Success = (bool)jsonData.GetValueOrDefault("success"),
                    AllPresentCount = (int)jsonData.GetValueOrDefault("allPresentCount")
                },
                    success, error);
            }
        }

        /// <summary>
        /// Copies the list into a LitJson array in order, so [1, 2] becomes a two-element array.
        /// For an empty list, adding and then clearing one element still types the JsonData as an
        /// array, leaving an array with zero elements.
        /// </summary>
        private static JsonData ToJson<T>(List<T> list) {
            var json = new JsonData();
            var count = list.Count;
            if (count > 0) {
                for (var i = 0; i < count; i++) {
                    json.Add(list[i]);
                }
            } else {
                json.Add(0);
                json.Clear();
            }
            return json;
        }

        /// <summary>
        /// Shared reply handling: logs the raw text, validates and parses it, logs any
        /// debugMessage, and hands an rpcError to the error callback; success and RaiseResponded
        /// run only when HandleError reports no error.
        /// </summary>
        void ParseResponse<T>(string methodName, string jsonText, Func<JsonData, T> parser, Action<T> success, RpcErrorHandler error) {
            Log(methodName + " responded " + jsonText);
            try {
                string validJsonText = Validate(jsonText);
                JsonData jsonData = JsonMapper.ToObject(validJsonText);
                HandleDebugMessage(jsonData, Log);
                bool err = HandleError(jsonData, error);
                if (!err) {
                    // success runs before RaiseResponded, so response listeners are notified after
                    // the caller's callback has handled the reply.
                    success(parser(jsonData));
                    RaiseResponded(jsonData);
                }
            } catch (JsonException) {
                error(RESTART, -100, "Json parse Error\n" + jsonText, null);
            }
        }

        /// <summary>
        /// GET variant that puts data into the query string instead of a signed body; data is
        /// modified in place by the merge below.
        /// </summary>
        IEnumerable GetTextFromWww(string url, bool requiredToken, IDictionary<string, object> data,
                                   Action throwIfCancelRequested, Action<float> reportProgress,
                                   Action<string> success, Action<string> error) {
            // Common parameters overwrite any caller key of the same name.
            foreach (string key in commonParameterList.Keys) {
                data[key] = commonParameterList[key];
            }

            string argsPath = string.Empty;
            // When required, the token is the first query parameter, ahead of the data pairs.
            if (requiredToken) {
                argsPath = AddQueryDelimiter(argsPath);
                argsPath += "token=" + SessionToken;
            }
            foreach (KeyValuePair<string, object> item in data) {
                argsPath = AddQueryDelimiter(argsPath);
                // Each value is turned into text with ToString, so a null value in data throws
                // here.
                argsPath += WWW.EscapeURL(item.Key) + "=" + WWW.EscapeURL(item.Value.ToString());
            }

            string fullPath = url + argsPath;
            // The token is masked in the log by replacing its exact text; the request itself still
            // sends it.
            Log("request " + url + (requiredToken ? argsPath.Replace("token=" + SessionToken, "token=***") : argsPath));

            using (WWW www = new WWW(fullPath)) {

                bool canceled = false;
                // Polls once per frame: the cancel check may throw to abort, which disposes the
                // WWW through the using block, and progress reports the WWW value each frame until
                // it is done.
                while(!www.isDone && !canceled) {
                    if(throwIfCancelRequested != null) {
                        throwIfCancelRequested();
                    }
                    if(reportProgress != null) {
                        reportProgress(www.progress);
                    }
                    yield return null;
                }

                if (!string.IsNullOrEmpty(www.error)) {
                    error(www.error);
                } else {
                    if (OnResponseHeadersReceived != null) {
                        OnResponseHeadersReceived(www.responseHeaders);
                    }
                    success(www.text);
                }

            }
        }

        /// <summary>
        /// POST variant that sends a form body of token=...&amp;json=...&amp;signature=..., the
        /// signature being an HMAC-SHA1 over the same text before URL escaping.
        /// </summary>
        IEnumerable PostTextFromWww(string url, bool requiredToken, JsonData data,
                                    Action throwIfCancelRequested, Action<float> reportProgress,
                                    Action<string> success, Action<string> error) {

            // Common parameters overwrite caller keys of the same name and stay in the caller's
            // JsonData afterwards.
            foreach (string key in commonParameterList.Keys) {
                data[key] = commonParameterList[key];
            }

            string body = string.Empty;
            if (requiredToken) {
                body += "token=" + SessionToken + "&";
            }
            byte[] keyArray = System.Text.Encoding.UTF8.GetBytes("YOUR_API_SECRET_KEY");
            // The signed message uses the raw JSON while the body uses the escaped JSON, so the
            // digest matches the decoded field values rather than the bytes sent.
            string message = body;
            message += "json=" + data.ToJson();
            body += "json=" + WWW.EscapeURL(data.ToJson());
            byte[] messageArray = System.Text.Encoding.UTF8.GetBytes(message);
            using (System.Security.Cryptography.HMACSHA1 hmac = new System.Security.Cryptography.HMACSHA1(keyArray)) {
                byte[] hashArray = hmac.ComputeHash(messageArray);
                // A 20-byte SHA-1 digest becomes 40 lowercase hex characters, two per byte via
                // {0:x2}; for example byte 10 gives "0a".
                StringBuilder hexdigest = new StringBuilder(hashArray.Length * 2);
                foreach (byte b in hashArray) {
                    hexdigest.AppendFormat("{0:x2}", b);
                }
                body += "&signature=" + hexdigest.ToString();
            }

            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(body);
            // The token is masked in the log only; the signature and body still contain the real
            // value.
            Log("request " + url + " " + (requiredToken ? body.Replace("token=" + SessionToken, "token=***") : body));
            using (WWW www = new WWW(url, byteArray)) {

                bool canceled = false;
                // Same per-frame polling as the GET variant: a throwing cancel check aborts and
                // disposes the WWW, progress is reported until done.
                while(!www.isDone && !canceled) {
                    if(throwIfCancelRequested != null) {
                        throwIfCancelRequested();
                    }
                    if(reportProgress != null) {
                        reportProgress(www.progress);
                    }
                    yield return null;
                }

                if (!string.IsNullOrEmpty(www.error)) {
                    error(www.error);
                } else {
                    if (OnResponseHeadersReceived != null) {
                        OnResponseHeadersReceived(www.responseHeaders);
                    }
                    success(www.text);
                }
            }
        }

        /// <summary>
        /// サーバーが返却したエラーを処理
        /// ハンドル後のリクエストではtrue
        /// </summary>
        /// <returns>ハンドリングできていたらtrue</returns>
        /// <param name="jsonData">レスポンス</param>
        /// <param name="error">ハンドルできなかったエラーの場合にCallBack</param>
        public static bool HandleError(JsonData jsonData, RpcErrorHandler error) {
            // Returns false without calling error when rpcError or its errorType is missing;
            // otherwise missing fields default to code -1, an empty message and a null
            // targetScene, and error is called before returning true.
            JsonData rpcError = null;
            if (!jsonData.TryGetValue("rpcError", out rpcError)) {
                return false;
            }

            JsonData errorTypeInJson = null;
            if (!rpcError.TryGetValue("errorType", out errorTypeInJson)) {
                return false;
            }
            string errorType = (string)errorTypeInJson;

            int code = -1;
            JsonData codeInJson = null;
            if (rpcError.TryGetValue("code", out codeInJson)) {
                // These explicit LitJson conversions throw InvalidCastException if the server
                // sends code as a non-integer or the text fields as non-strings.
                code = (int)codeInJson;
            }

            string message = string.Empty;
            JsonData messageInJson = null;
            if (rpcError.TryGetValue("message", out messageInJson)) {
                message = (string)messageInJson;
            }

            JsonData targetSceneInJson = null;
            string targetScene = null;
            if (rpcError.TryGetValue("targetScene", out targetSceneInJson)) {
                targetScene = (string)targetSceneInJson;
            }

            error(errorType, code, message, targetScene);
            return true;
        }

        /// <summary>
        /// サーバーからのデバッグメッセージ処理
        /// </summary>
        /// <param name="jsonData">レスポンス</param>
        /// <param name="logger">デバックログ吐き出し</param>
        public static void HandleDebugMessage(JsonData jsonData, Action<string> logger) {
            JsonData debugMessageInJson = null;
            // An absent debugMessage does nothing; ParseResponse calls this before HandleError, so
            // server debug text is logged even on error replies.
            if (jsonData.TryGetValue("debugMessage", out debugMessageInJson)) {
                logger((string)debugMessageInJson);
            }
        }
    }
}
