// Stand-in for the game's server: refuses every request with 403 Forbidden.
using System;
using System.Net;
using bririlin.common.cfg;

public static class GameServer {
	static HttpListener listener_;

	// Listens on Config.SERVER_URL; a second call, or a failure to bind, does nothing.
	public static void Start() {
		if (listener_ != null) return;
		try {
			listener_ = new HttpListener();
			listener_.Prefixes.Add(Config.SERVER_URL);
			listener_.Start();
			listener_.BeginGetContext(Answer, null);
		} catch (Exception) {
		}
	}

	static void Answer(IAsyncResult ar) {
		try {
			HttpListenerContext c = listener_.EndGetContext(ar);
			listener_.BeginGetContext(Answer, null);
			c.Response.StatusCode = 403;
			c.Response.Close();
		} catch (Exception) {
		}
	}
}
