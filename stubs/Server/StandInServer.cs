// Stands in for the game server: an HttpListener on 127.0.0.1 that answers the API's paths and the asset bundles from its state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using LitJson;

namespace Server
{
	/// <summary>Marks a handler for an API path; Token = false for the calls made before login.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class RouteAttribute : Attribute
	{
		public string Path { get; private set; }
		public bool Token { get; set; }

		public RouteAttribute(string path)
		{
			Path = path;
			Token = true;
		}
	}

	/// <summary>Thrown by a handler to answer with {"rpcError": {...}}.</summary>
	public class RpcError : Exception
	{
		public string ErrorType { get; private set; }
		public int Code { get; private set; }
		public string TargetScene { get; private set; }

		public RpcError(string errorType, int code, string message, string targetScene = null) : base(message)
		{
			ErrorType = errorType;
			Code = code;
			TargetScene = targetScene;
		}
	}

	/// <summary>One API call: its arguments and, for calls with a token, the user.</summary>
	public class Call
	{
		public JsonData Args { get; set; }
		public JsonData User { get; set; }
	}

	/// <summary>
	/// The server. Handlers are methods "JsonData Name(Call call)" with a [Route] attribute in any
	/// file of this partial class; they are found by reflection, so an area adds its endpoints in a
	/// file of its own.
	/// </summary>
	public partial class StandInServer
	{
		readonly Dictionary<string, MethodInfo> routes = new Dictionary<string, MethodInfo>();
		HttpListener listener;

		public State State { get; private set; }
		public string BaseUrl { get; private set; }

		public StandInServer(string seedPath = null)
		{
			State = new State(JsonMapper.ToObject(File.ReadAllText(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"))));
			foreach (var method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var route = method.GetCustomAttribute<RouteAttribute>();
				if (route != null) routes.Add(route.Path, method);
			}
		}

		/// <summary>Listens on 127.0.0.1 at the port; 0 takes a free one.</summary>
		public void Start(int port = 0)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			BaseUrl = "http://127.0.0.1:" + port;
			listener = new HttpListener();
			listener.Prefixes.Add(BaseUrl + "/");
			listener.Start();
			listener.BeginGetContext(OnContext, null);
		}

		public void Stop()
		{
			listener.Close();
		}

		void OnContext(IAsyncResult result)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnContext, null);
			}
			catch (Exception)
			{
				return;
			}
			lock (State)
			{
				// A held request stays open; closing the listener ends it.
				if (State.HeldPaths.Contains(context.Request.Url.AbsolutePath)) return;
			}
			using (var response = context.Response)
			{
				// Disposing the response drops the connection, so the answer says so: the client must not send on it again.
				response.KeepAlive = false;
				byte[] body;
				try
				{
					lock (State)
					{
						body = Answer(context.Request);
					}
				}
				catch (Exception e)
				{
					// A handler's fault answers 500, which the client takes as a failed request.
					Console.WriteLine(e);
					response.StatusCode = 500;
					return;
				}
				if (body == null)
				{
					response.StatusCode = 404;
					return;
				}
				response.ContentType = "application/json; charset=utf-8";
				response.OutputStream.Write(body, 0, body.Length);
			}
		}

		byte[] Answer(HttpListenerRequest request)
		{
			string path = request.Url.AbsolutePath;
			const string assets = "/assets/Android/";
			if (path.StartsWith(assets) && path.EndsWith(".unity3d"))
			{
				return Bundle(path.Substring(assets.Length, path.Length - assets.Length - ".unity3d".Length));
			}
			MethodInfo handler;
			if (!routes.TryGetValue(path, out handler)) return null;
			string form;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				form = reader.ReadToEnd();
			}
			var fields = HttpUtility.ParseQueryString(form);
			JsonData reply;
			try
			{
				if (State.Maintenance) throw new RpcError("MAINTENANCE", 1, "メンテナンス中です");
				var call = new Call { Args = JsonMapper.ToObject(fields["json"] ?? "{}") };
				if (handler.GetCustomAttribute<RouteAttribute>().Token)
				{
					JsonData user;
					if (fields["token"] == null || !State.Sessions.TryGetValue(fields["token"], out user))
					{
						throw new RpcError("RESTART", 2, "セッションが切れました");
					}
					call.User = user;
				}
				reply = (JsonData)handler.Invoke(this, new object[] { call });
				CountPresents(reply);
			}
			catch (TargetInvocationException e) when (e.InnerException is RpcError)
			{
				reply = ErrorReply((RpcError)e.InnerException);
			}
			catch (RpcError e)
			{
				reply = ErrorReply(e);
			}
			return Encoding.UTF8.GetBytes(reply.ToJson());
		}

		static JsonData ErrorReply(RpcError error)
		{
			var rpcError = Obj();
			rpcError["errorType"] = error.ErrorType;
			rpcError["code"] = error.Code;
			rpcError["message"] = error.Message;
			rpcError["targetScene"] = error.TargetScene;
			var reply = Obj();
			reply["rpcError"] = rpcError;
			return reply;
		}

		/// <summary>
		/// A bundle from the seed's "bundles" by its path; a version file ("Versions", "UIs/Versions",
		/// ...) lists every bundle with its CRC.
		/// </summary>
		byte[] Bundle(string path)
		{
			var bundles = State.Bundles;
			if (path == "Versions" || path.EndsWith("/Versions"))
			{
				var versions = new JsonData();
				versions.SetJsonType(JsonType.Array);
				foreach (var name in bundles.Keys)
				{
					var version = Obj();
					version["name"] = name;
					version["crc"] = Crc(bundles[name].ToJson());
					versions.Add(version);
				}
				var fields = Obj();
				fields["versions"] = versions;
				var mainAsset = Obj();
				mainAsset["type"] = "AssetVersions";
				mainAsset["fields"] = fields;
				var bundle = Obj();
				bundle["mainAsset"] = mainAsset;
				return Encoding.UTF8.GetBytes(bundle.ToJson());
			}
			return bundles.ContainsKey(path) ? Encoding.UTF8.GetBytes(bundles[path].ToJson()) : null;
		}

		static int Crc(string text)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(text));
			return (BitConverter.ToInt32(hash, 0) & 0x7fffffff) | 1;
		}

		/// <summary>An empty JSON object.</summary>
		public static JsonData Obj()
		{
			var data = new JsonData();
			data.SetJsonType(JsonType.Object);
			return data;
		}
	}
}
