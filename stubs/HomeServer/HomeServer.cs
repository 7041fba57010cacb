// Stand-in for the game's server: an HTTP server on 127.0.0.1 that answers the actions the
// client POSTs (<address>/<action>, the JSON of a request packet) with the JSON of the response
// packet. It keeps its accounts in memory while it runs: one per guest device id, each with its
// token, user, home and puzzle and runner game states (its runners and pets, levelled up and
// bought by the runner's rules below; game coins exchanged for home coins and shop items bought
// with diamonds, by the offers below). Requests after login must carry the
// account's token and a packet sequence number above the last one, as the real server checks.
// Error codes are those of CommonType.ERROR_CODE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class HomeServer : IDisposable
{
    const int Ok = 0, NotFindAccount = 3, NotFindExchange = 4, NotFindShopData = 41, NotFindCharacterCard = 21, NotEnoughDiamond = 74, NotEnoughCoin = 75, NotEnoughGameCoin = 91, InvalidParam = 99, InvalidPacketSequenceNumber = 102;

    // The runner's rules: a level-up from level n costs n*100 coins and n*5 cards, up to level
    // 5; a card costs 10 diamonds, and 3 of each of its runners and pets are for sale.
    const int MaxLevel = 5, CardPrice = 10, CardsForSale = 3;
    static readonly string[] Runners = { "spongebob", "patrick", "sandy" }, Pets = { "pet_gary", "pet_rocky", "pet_snail" };

    // The exchange centre's offers by CommonType.GAME_NAME (run 2, pop 3, tsum 5): the game coins
    // (the runner's hamburgers, the puzzle's coins; no tsum game is kept) an exchange takes and
    // the home coins it gives.
    static readonly (long game, long gameCoin, long coin)[] ExchangeOffers = { (3, 1000, 100), (2, 50, 10), (5, 1000, 100) };

    // The shop items bought with currency, by id: their free diamond price and the coins they give
    // (REWARD_TYPE.coin is 2). The in-app ones are bought from the store, not here.
    static readonly Dictionary<string, (long price, long coin)> CurrencyShop = new Dictionary<string, (long price, long coin)> { ["coin_pack"] = (30, 1000) };

    sealed class Account
    {
        public string userUuid;
        public string deviceId;
        public string accessToken;
        public long createTime;
        public long lastSequenceNumber;
        public string nickname;
        public long coin = 1000;
        public long freeDiamond = 30;
        public JsonObject popGame;
        public JsonObject runGame;
    }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Account> accountsByDevice = new Dictionary<string, Account>();
    readonly Dictionary<string, Account> accountsByToken = new Dictionary<string, Account>();
    readonly List<string> received = new List<string>();
    readonly object gate = new object();

    public int Port { get; private set; }

    public string Address
    {
        get { return "http://127.0.0.1:" + Port; }
    }

    /// <summary>What the server was sent, one "action json" line a request.</summary>
    public IList<string> Received
    {
        get { lock (gate) return received.ToArray(); }
    }

    public HomeServer(int port)
    {
        Port = port;
        listener.Prefixes.Add(Address + "/");
        Start();
    }

    /// <summary>Answers again after Stop, with the accounts it had, as a server back up would.</summary>
    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true, Name = "HomeServer" }.Start();
    }

    public void Stop()
    {
        listener.Stop();
    }

    public void Dispose()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return;
            }
            try
            {
                Respond(context);
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is JsonException)
            {
                // The request was cut off, as when the server stops while it is answered.
            }
        }
    }

    void Respond(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        string action = context.Request.Url.AbsolutePath.Trim('/');
        JsonObject response;
        lock (gate)
        {
            received.Add(action + " " + body);
            response = Answer(action, JsonNode.Parse(body) as JsonObject ?? new JsonObject());
        }
        byte[] bytes = Encoding.UTF8.GetBytes(response == null ? "" : response.ToJsonString());
        context.Response.StatusCode = response == null ? 404 : 200;
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    static JsonObject Error(int code)
    {
        return new JsonObject { ["error_code"] = code };
    }

    JsonObject Answer(string action, JsonObject request)
    {
        switch (action)
        {
            case "lookup":
                return new JsonObject { ["error_code"] = Ok, ["is_inspect"] = false, ["should_update"] = false, ["address"] = Address, ["inspect_comment"] = "" };
            case "login":
                return Login(request);
        }

        Account account;
        if (!accountsByToken.TryGetValue((string)request["access_token"] ?? "", out account))
            return Error(NotFindAccount);
        long sequenceNumber = (long?)request["packet_sequence_number"] ?? 0;
        if (sequenceNumber <= account.lastSequenceNumber)
            return Error(InvalidPacketSequenceNumber);
        account.lastSequenceNumber = sequenceNumber;

        JsonObject response;
        switch (action)
        {
            case "update_device":
                response = new JsonObject();
                break;
            case "current_time":
                response = new JsonObject { ["server_utc_time"] = Now() };
                break;
            case "get_home_info":
                response = new JsonObject { ["game_info"] = new JsonObject { ["home_property"] = new JsonObject { ["key"] = 0, ["last_access_time"] = Now() } } };
                break;
            case "get_user":
                response = new JsonObject
                {
                    ["account"] = AccountInfo(account),
                    ["user_property"] = new JsonObject { ["mcc"] = "", ["last_login_time"] = Now() },
                    ["user_game_property"] = GameProperty(account),
                    ["created_game"] = new JsonObject { ["is_create_pop"] = true, ["is_create_run"] = true },
                };
                break;
            case "common_store_shop_data":
                response = new JsonObject
                {
                    ["new_shop"] = new JsonArray(new JsonObject
                    {
                        ["id"] = "starter_pack", ["package_name"] = "Starter pack", ["iap_product_id"] = "starter_pack", ["buy_count"] = 1, ["discount_rate"] = 50,
                        ["is_bonus_position_1"] = 1, ["is_bonus_position_2"] = 0,
                        ["reward_type"] = new JsonArray("coin", "free_diamond", "none"), ["reward_id"] = new JsonArray("coin", "diamond", ""), ["reward_value"] = new JsonArray(5000, 50, 0),
                    }),
                    ["append_shop"] = new JsonArray(
                        ShopItem("coin_pack", "coin", "normal", 0, "none", "free_diamond", CurrencyShop["coin_pack"].price),
                        ShopItem("diamond_pack", "diamond", "best_seller", 10, "diamond_100", "cash", 199),
                        ShopItem("diamond_box", "diamond", "best_price", 50, "diamond_550", "cash", 899)),
                };
                break;
            case "get_exchange":
                response = new JsonObject { ["exchange_info"] = new JsonArray(ExchangeOffers.Select(offer => (JsonNode)new JsonObject { ["game_name"] = offer.game, ["game_coin"] = offer.gameCoin, ["coin"] = offer.coin }).ToArray()), ["user_exchange_info"] = GameCoins(account) };
                break;
            case "exchange_coin":
                int exchangeError = Exchange(account, (long?)request["game_name"] ?? 0);
                if (exchangeError != Ok)
                    return Error(exchangeError);
                response = new JsonObject { ["user_exchange_info"] = GameCoins(account), ["user_game_property"] = GameProperty(account) };
                break;
            case "purchase":
                (long price, long coin) item;
                if ((long?)request["purchase_type"] != 2 || !CurrencyShop.TryGetValue((string)request["shop_id"] ?? "", out item))
                    return Error(NotFindShopData);
                if (account.freeDiamond < item.price)
                    return Error(NotEnoughDiamond);
                account.freeDiamond -= item.price;
                account.coin += item.coin;
                response = new JsonObject { ["reward_list"] = new JsonArray(new JsonObject { ["type"] = 2, ["value"] = item.coin, ["id"] = "coin" }) };
                break;
            case "pop_sync_single_play":
                Apply(request["sync_info"] as JsonObject, (JsonObject)account.popGame["property"], "heart", "coin", "last_heart_recharge_time");
                response = new JsonObject { ["game_info"] = account.popGame.DeepClone() };
                break;
            case "run_sync_single_play":
                Apply(request["sync_info"] as JsonObject, (JsonObject)account.runGame["property"], "heart", "hamburger", "last_heart_recharge_time");
                response = new JsonObject { ["game_info"] = account.runGame.DeepClone() };
                break;
            case "pop_get_game_info":
                response = new JsonObject { ["game_info"] = account.popGame.DeepClone() };
                break;
            case "run_get_run":
                response = new JsonObject { ["game_info"] = account.runGame.DeepClone() };
                break;
            case "run_upgrade_character":
            case "run_upgrade_pet":
            case "run_buy_character":
            case "run_buy_pet":
                var list = (JsonArray)account.runGame[action.EndsWith("pet") ? "pet_list" : "character_list"];
                int error = action.StartsWith("run_buy") ? Buy(account, list, action.EndsWith("pet") ? Pets : Runners, (string)request["id"], (long?)request["count"] ?? 1) : Upgrade(account, list, (string)request["id"]);
                if (error != Ok)
                    return Error(error);
                response = new JsonObject
                {
                    ["game_info"] = account.runGame.DeepClone(),
                    ["user_game_property"] = GameProperty(account),
                };
                break;
            default:
                return null;
        }
        response["error_code"] = Ok;
        response["packet_sequence_number"] = sequenceNumber;
        return response;
    }

    JsonObject Login(JsonObject request)
    {
        string deviceId = (string)request["guest_login_info"]?["device_id"];
        if (string.IsNullOrEmpty(deviceId))
            return Error(InvalidParam);

        Account account;
        bool created = !accountsByDevice.TryGetValue(deviceId, out account);
        if (created)
        {
            account = new Account
            {
                userUuid = Guid.NewGuid().ToString(),
                deviceId = deviceId,
                createTime = Now(),
                nickname = "Guest" + (accountsByDevice.Count + 1),
                popGame = new JsonObject { ["property"] = new JsonObject { ["heart"] = 5, ["coin"] = 1000, ["last_heart_recharge_time"] = 0 } },
                runGame = new JsonObject
                {
                    ["property"] = new JsonObject { ["heart"] = 5, ["hamburger"] = 0, ["last_heart_recharge_time"] = 0 },
                    ["scenario_mode"] = new JsonObject { ["open_stage"] = 1 },
                    ["character_list"] = new JsonArray(Unit("spongebob", 1, 5, 1), Unit("patrick", 2, 3, 2)),
                    ["pet_list"] = new JsonArray(Unit("pet_gary", 1, 5, 3)),
                },
            };
            accountsByDevice.Add(deviceId, account);
        }
        if (account.accessToken != null)
            accountsByToken.Remove(account.accessToken);
        account.accessToken = Guid.NewGuid().ToString("N");
        account.lastSequenceNumber = 0;
        accountsByToken.Add(account.accessToken, account);

        return new JsonObject
        {
            ["error_code"] = Ok,
            ["result_info"] = new JsonObject
            {
                ["should_create_user"] = created,
                ["access_token"] = account.accessToken,
                ["refresh_token"] = Guid.NewGuid().ToString("N"),
                ["user_uuid"] = account.userUuid,
                ["account"] = AccountInfo(account),
            },
        };
    }

    static JsonObject Unit(string id, long level, long card, long equip)
    {
        return new JsonObject { ["id"] = id, ["level"] = level, ["card"] = card, ["buy_count"] = 0L, ["equip"] = equip };
    }

    static JsonObject Find(JsonArray list, string id)
    {
        return list.OfType<JsonObject>().FirstOrDefault(unit => (string)unit["id"] == id);
    }

    static int Upgrade(Account account, JsonArray list, string id)
    {
        var unit = Find(list, id);
        if (unit == null)
            return NotFindCharacterCard;
        long level = (long)unit["level"], card = (long)unit["card"];
        if (level >= MaxLevel || card < level * 5)
            return InvalidParam;
        if (account.coin < level * 100)
            return NotEnoughCoin;
        account.coin -= level * 100;
        unit["card"] = card - level * 5;
        unit["level"] = level + 1;
        return Ok;
    }

    static int Buy(Account account, JsonArray list, string[] forSale, string id, long count)
    {
        if (!forSale.Contains(id))
            return NotFindCharacterCard;
        var unit = Find(list, id);
        if (unit == null)
            list.Add(unit = Unit(id, 1, 0, 0));
        if ((long)unit["buy_count"] + count > CardsForSale)
            return InvalidParam;
        if (account.freeDiamond < count * CardPrice)
            return NotEnoughDiamond;
        account.freeDiamond -= count * CardPrice;
        unit["card"] = (long)unit["card"] + count;
        unit["buy_count"] = (long)unit["buy_count"] + count;
        return Ok;
    }

    static JsonObject ShopItem(string id, string group, string format, long bonus, string iapProductId, string priceType, long price)
    {
        return new JsonObject
        {
            ["id"] = id, ["group"] = group, ["format"] = format, ["bonus_count"] = bonus, ["icon"] = id, ["iap_product_id"] = iapProductId,
            ["price_type"] = new JsonArray(priceType), ["price_value"] = new JsonArray(price), ["buy_count"] = 0,
        };
    }

    /// <summary>The property that holds a game's coins, with its name; null for a game not kept.</summary>
    static (JsonObject property, string name) GameCoin(Account account, long game)
    {
        return game == 3 ? ((JsonObject)account.popGame["property"], "coin") : game == 2 ? ((JsonObject)account.runGame["property"], "hamburger") : (null, null);
    }

    static long Balance(Account account, long game)
    {
        var coin = GameCoin(account, game);
        return coin.property == null ? 0 : long.Parse(coin.property[coin.name].ToJsonString());
    }

    static JsonArray GameCoins(Account account)
    {
        return new JsonArray(ExchangeOffers.Select(offer => (JsonNode)new JsonObject { ["game_type"] = offer.game, ["game_coin"] = Balance(account, offer.game) }).ToArray());
    }

    static int Exchange(Account account, long game)
    {
        var offer = ExchangeOffers.FirstOrDefault(o => o.game == game);
        if (offer.game == 0)
            return NotFindExchange;
        long balance = Balance(account, game);
        if (balance < offer.gameCoin)
            return NotEnoughGameCoin;
        var coin = GameCoin(account, game);
        coin.property[coin.name] = balance - offer.gameCoin;
        account.coin += offer.coin;
        return Ok;
    }

    static JsonObject GameProperty(Account account)
    {
        return new JsonObject { ["nickname"] = account.nickname, ["coin"] = account.coin, ["free_diamond"] = account.freeDiamond, ["cash_diamond"] = 0 };
    }

    static JsonObject AccountInfo(Account account)
    {
        return new JsonObject { ["device_uuid"] = account.deviceId, ["create_time"] = account.createTime, ["platform_bit_flag"] = 1 };
    }

    static void Apply(JsonObject values, JsonObject target, params string[] names)
    {
        if (values == null)
            return;
        foreach (var name in names)
        {
            if (values[name] != null)
                target[name] = values[name].DeepClone();
        }
    }
}
