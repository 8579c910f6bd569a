/*
 * Keeps news requests for registered callers, sends them to the news server, and routes the
 * replies back. Add records, per caller key, the news kinds to request for a goods item, sends
 * them at once, and restarts a five-minute timer that sends them all again on each tick. Replies
 * from the news server reach LinkerManager_Response. Goods news is matched against the stored
 * requests and raised through NewsResponse, with the caller's key as sender. Rolling news fills
 * the RollingNewsBar attached by Manage. Clicks on bar lines or chart marks become OpenUrl events,
 * and Remove stops the timer once no keys remain.
 */
namespace Zalrilia.Apis.Management
{
    using System;
    using System.Collections.Generic;
    using System.Timers;
    using CommonControl;
    using CommonControl.Quote;
    using Data;
    using System.Collections.ObjectModel;
    using CommBiz;
    using Data.CommResponse;
    using System.Data;
    using Diagnostics;
    using Diagnostics.AddinConsole;

    /// <summary>
    /// 新闻管理
    /// </summary>
    public static class NewsManager
    {
        /// <summary>
        /// Runs once before the class is first used and wires every outside handler. The timer is
        /// created disabled and runs only after UpdateEnabled is set to true.
        /// </summary>
        static NewsManager()
        {
            LinkerManager.Response += LinkerManager_Response;
            // 5 * 60 * 1000 = 300000 ms, so one tick every five minutes.
            timerUpdate = new Timer(5 * 60 * 1000);
            timerUpdate.Elapsed += timerUpdate_Elapsed;
            QuoteChartManager.RequestMine += QuoteChartManager_RequestMine;
            QuoteChartManager.MineClicked += QuoteChartManager_MineClicked;
        }

        private static void QuoteChartManager_MineClicked(object sender, MineEventArgsEx e)
        {
            // e.ID must hold an integer string, because int.Parse throws on anything else.
            Uri uri = NewsRelevanceExpress.GetNewsUrlById(new Goods(e.Exchange, e.SecCode), int.Parse(e.ID));
            RaiseOpenUrl(uri);
        }

        /// <summary>
        /// 定时器控制,更新新闻信息请求
        /// </summary>
        private static void timerUpdate_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The rolling bar is refreshed only while one is attached, created and visible. Goods
            // requests are sent on every tick either way.
            if (m_NewsBar != null && m_NewsBar.Created && m_NewsBar.Visible)
                RequestNewsByRollingMod();
            TimeRequest();
        }

        #region field
        private static EventHandler<UriEventArgs> m_OpenUrl;
        private static EventHandler<QuoteNewsEventArgs> m_NewsResponse;
        private static EventHandler m_Response;

        /// <summary>
        /// 定时资讯新闻定时器
        /// </summary>
        private static Timer timerUpdate;

        /// <summary>
        /// Lock object taken by Add and Remove while they change the two dictionaries below.
        /// </summary>
        private static object syncObject = new object();

        /// <summary>
        /// Maps each caller key to the goods it last registered in Add.
        /// </summary>
        private static Dictionary<object, QuoteGoods> m_VisibleGoods =
            new Dictionary<object, QuoteGoods>();

        /// <summary>
        /// Maps each caller key to the request entries built in Add. TimeRequest sends these again,
        /// and ResponseNews updates them in place from replies.
        /// </summary>
        private static Dictionary<object, Collection<QuoteNews>> m_RequestList =
            new Dictionary<object, Collection<QuoteNews>>();

        /// <summary>
        /// 滚动资讯控件/存放未分类的新闻信息
        /// </summary>
        private static RollingNewsBar m_NewsBar;

        /// <summary>
        /// 滚动资讯最后一次响应的时间
        /// </summary>
        private static DateTime LastResponseTime = DateTime.MinValue;

        /// <summary>
        /// 滚动新闻要请求的条数
        /// </summary>
        private static int RollingNewsCount = 8;
        #endregion

        #region event
        /// <summary>
        /// 打开Url
        /// </summary>
        public static event EventHandler<UriEventArgs> OpenUrl
        {
            // Synchronized on a static accessor locks the type, so subscribing and unsubscribing
            // from different threads cannot lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            { m_OpenUrl += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            { m_OpenUrl -= value; }
        }

        /// <summary>
        /// 新闻响应
        /// </summary>
        public static event EventHandler<QuoteNewsEventArgs> NewsResponse
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_NewsResponse += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_NewsResponse -= value; }
        }

        /// <summary>
        /// 新闻跳转
        /// </summary>
        public static event EventHandler Response
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_Response += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_Response -= value; }
        }
        #endregion

        /// <summary>
        /// 更新信息的时钟是否可用
        /// </summary>
        internal static bool UpdateEnabled
        {
            get
            {
                // Reflects whether the five-minute timer is currently running.
                return timerUpdate.Enabled;
            }
            set
            {
                // Setting Timer.Enabled to true starts the timer and setting it to false stops it.
                timerUpdate.Enabled = value;
            }
        }

        /// <summary>
        /// 请求相关商品的新闻
        /// </summary>
        public static void Add(object key, QuoteGoods goods, int requestLength)
        {
            // A null key is ignored silently. Null goods or a length below 1 are logged as
            // warnings and also ignored.
            if (key == null)
                return;

            if (goods == null)
            {
                FileLog.Write(EntryType.Warning, "请求新闻列表:商品不能为空");
                return;
            }

            if (requestLength < 1)
            {
                FileLog.Write(EntryType.Warning, "请求新闻列表:长度参数异常,要求其必须大于0.");
                return;
            }

            lock (syncObject)
            {
                // Registering a key again replaces its goods and empties its old requests, so each
                // key holds the request set of one goods item only.
                if (m_VisibleGoods.ContainsKey(key))
                {
                    m_VisibleGoods[key] = goods;
                    m_RequestList[key].Clear();
                }
                else
                {
                    m_VisibleGoods.Add(key, goods);
                    m_RequestList.Add(key, new Collection<QuoteNews>());
                }
            }

            UpdateEnabled = true;
            // Stop then Start resets the interval, so the next automatic resend comes five minutes
            // after this call.
            timerUpdate.Stop();
            timerUpdate.Start();

            // For these exchange codes, unless the goods is a future or a transaction, two
            // requests are kept: one Finance and one Stock.
            if ((goods.ExchangeCode == "17" || goods.ExchangeCode == "18" || goods.ExchangeCode == "81")
                && goods.Sort != GoodsType.Future && goods.Sort != GoodsType.Transaction)
            {
                QuoteNews sh = new QuoteNews(goods, requestLength);
                sh.Kind = NewsKind.Finance;
                m_RequestList[key].Add(sh);
                sh = new QuoteNews(goods, requestLength);
                sh.Kind = NewsKind.Stock;
                m_RequestList[key].Add(sh);
            }
            else if (goods.Sort == GoodsType.Rate || goods.Sort == GoodsType.Spot)//利率数据
            {
                // Rate and spot goods get a general request (None) plus a Forex request.
                QuoteNews sh = new QuoteNews(goods, requestLength);
                sh.Kind = NewsKind.None;
                m_RequestList[key].Add(sh);
                sh = new QuoteNews(goods, requestLength);
                sh.Kind = NewsKind.Forex;
                m_RequestList[key].Add(sh);
            }
            else
            {
                // Every other goods item gets one general request.
                QuoteNews news = new QuoteNews(goods, requestLength);
                news.Kind = NewsKind.None;
                m_RequestList[key].Add(news);
            }

            // Any exception from sending is discarded, so Add still returns normally once the key
            // is registered.
            try
            {
                TimeRequest();
            }
            catch { }
        }

        /// <summary>
        /// Sends every stored request for every key through LinkerManager. Replies arrive later
        /// through LinkerManager_Response.
        /// </summary>
        private static void TimeRequest()
        {
            foreach (KeyValuePair<object, Collection<QuoteNews>> kvp in m_RequestList)
            {
                foreach (QuoteNews news in kvp.Value)
                {
                    QuoteGoods goods = news.Goods as QuoteGoods;
                    // Goods on the nominal exchange code may be sent as a substitute goods item
                    // built from its cached row.
                    if (goods.ExchangeCode == QuoteCategoryManager.NominalExchangeCode
                        && !string.IsNullOrEmpty(QuoteCategoryManager.NominalExchangeCode))
                    {
                        DataRow dr = Caches.Find(MemoryCacheType.GoodsSingle, goods.ExchangeCode, goods.GoodsCode);
                        if (dr != null)
                        {
                            string sectorCode = string.Concat(string.Empty, dr["SectorCode"]);
                            string relateCode = string.Concat(string.Empty, dr["RelateCode"]);
                            int num = 0;
                            // The substitute is used only when SectorCode and RelateCode are both
                            // non-empty and SectorCode parses as an integer. Otherwise the
                            // original goods is requested.
                            if (!string.IsNullOrEmpty(sectorCode) && !string.IsNullOrEmpty(relateCode) && int.TryParse(sectorCode, out num))
                            {
                                goods = new QuoteGoods(sectorCode, relateCode, QuoteCategory.Default);
                                goods.Sort = (GoodsType)dr["Sort"];
                            }
                        }
                    }
                    LinkerManager.RequestGoodsNews(goods, news.RequestLength, news.Kind);
                }
            }
        }

        /// <summary>
        /// 删除请求
        /// </summary>
        /// <param name="key"></param>
        public static void Remove(object key)
        {
            // Removing a key that is not registered leaves both dictionaries unchanged.
            lock (syncObject)
            {
                m_VisibleGoods.Remove(key);
                m_RequestList.Remove(key);

                // When the last key is removed, the timer stops, and the next Add starts it again.
                if (m_RequestList != null && m_RequestList.Count == 0)
                    UpdateEnabled = false;
            }
        }

        /// <summary>
        /// 响应新闻推送
        /// </summary>
        private static void LinkerManager_Response(object sender, ResponseEventArgs e)
        {
            // Replies from servers other than the news server are ignored. The Kind set on each
            // reply lets ResponseNews match it to the request of the same kind.
            if (e.ServerType == ServerType.News)
            {
                QuoteNews news = null;
                switch ((AppFunction)e.FunCode)
                {
                    // History replies of kinds None and Finance are also added as chart marks
                    // through AddNewsMine.
                    case AppFunction.QueryGoodsNews:
                        //资讯服务器返回的新闻历史数据
                        news = (QuoteNews)e.Data;
                        news.Kind = NewsKind.None;
                        news.LocalTime = ApplicationParamater.ServerTimeNow;
                        AddNewsMine(news);
                        break;
                    case AppFunction.QueryGoodsNews1:
                        news = (QuoteNews)e.Data;
                        news.Kind = NewsKind.Finance;
                        news.LocalTime = ApplicationParamater.ServerTimeNow;
                        AddNewsMine(news);
                        break;
                    // Stock replies are matched to requests but are not added as chart marks.
                    case AppFunction.QueryGoodsNews2:
                        news = (QuoteNews)e.Data;
                        news.Kind = NewsKind.Stock;
                        news.LocalTime = ApplicationParamater.ServerTimeNow;
                        break;
                    case AppFunction.NewsResponse:
                        //资讯服务器推送或滚动说的新闻
                        NewsResponseData data = (NewsResponseData)e.Data;
                        // A Mark holding a space is split into exchange and goods code, and the
                        // pushed lines become Forex news for that goods. Without a space, the data
                        // is treated as rolling news for the bar.
                        if (!string.IsNullOrEmpty(data.Mark) && data.Mark.Contains(" "))
                        {
                            string[] sars = data.Mark.Split(' ');
                            if (sars.Length > 1)
                            {
                                news = new QuoteNews(new Goods(sars[0], sars[1]));
                                news.LocalTime = ApplicationParamater.ServerTimeNow;
                                news.List = data.News;
                                news.Kind = NewsKind.Forex;
                            }
                        }
                        else if (m_NewsBar != null && data.News != null
                            && data.News.Count > 0) //这里应该处理的是滚动类型的数据
                        {
                            //公告的后补不足
                            if (m_NewsBar.News != null && data.News.Count < RollingNewsCount
                                && m_NewsBar.News != null && m_NewsBar.News.Count > 0)
                            {
                                // Example: 5 new lines against RollingNewsCount 8 gives need = 3,
                                // so up to the first 3 lines already on the bar are appended after
                                // the new ones.
                                int need = RollingNewsCount - data.News.Count;
                                for (int i = 0; i < m_NewsBar.News.Count && i < need; i++)
                                {
                                    QuoteNewsLine line = m_NewsBar.News[i];
                                    data.News.Add(line);
                                }
                            }
                            m_NewsBar.News = data.News;
                            // Kept as the start point of the next rolling request, so later
                            // requests ask only for news after this date.
                            LastResponseTime = data.ModifyDate;

                            // Starts the bar's animation only if it is not already running.
                            if (!m_NewsBar.AnimalEnabled)//开启动画效果
                                m_NewsBar.AnimalStart();
                        }
                        break;
                }

                // On the rolling path news stays null, so ResponseNews does nothing. Handler
                // exceptions are discarded.
                try
                {
                    ResponseNews(news);
                }
                catch { }
            }
        }

        /// <summary>
        /// 响应处理方法
        /// </summary>
        private static void ResponseNews(QuoteNews news)
        {
            // Checks each stored request of every key and raises NewsResponse for each one whose
            // goods and kind match the reply. One reply can therefore reach several keys.
            if (news != null)
            {
                foreach (KeyValuePair<object, Collection<QuoteNews>> kvp in m_RequestList)
                {
                    object key = kvp.Key;

                    foreach (QuoteNews n in kvp.Value)
                    {
                        // Requests on the nominal exchange code are compared through the same
                        // substitute goods that TimeRequest sent, so the reply's goods can be
                        // matched to them.
                        if (n.Goods.ExchangeCode == QuoteCategoryManager.NominalExchangeCode
                            && QuoteCategoryManager.HasNominalQuote)
                        {
                            DataRow dr = Caches.Find(MemoryCacheType.GoodsSingle, n.Goods.ExchangeCode, n.Goods.GoodsCode);
                            if (dr != null)
                            {
                                string sectorCode = string.Concat(string.Empty, dr["SectorCode"]);
                                string relateCode = string.Concat(string.Empty, dr["RelateCode"]);
                                int num = 0;
                                if (!string.IsNullOrEmpty(sectorCode) && !string.IsNullOrEmpty(relateCode) && int.TryParse(sectorCode, out num))
                                {
                                    QuoteGoods goods = new QuoteGoods(sectorCode, relateCode, QuoteCategory.Default);
                                    goods.Sort = (GoodsType)dr["Sort"];
                                    if (goods.Equals(news.Goods) && n.Kind == news.Kind)
                                    {
                                        n.LocalTime = news.LocalTime;
                                        // Example: with RequestLength 20, a 20-line reply replaces
                                        // the list, while a 15-line reply only updates LocalTime
                                        // and still raises the event with the old list.
                                        if (n.RequestLength == news.List.Count)
                                            n.List = news.List;

                                        if (m_NewsResponse != null)
                                            m_NewsResponse(key, new QuoteNewsEventArgs(n));

                                        // Skips the direct goods comparison below, so one request
                                        // raises the event at most once per reply.
                                        continue;
                                    }
                                }
                            }
                        }
                        if (news.Goods.Equals(n.Goods) && n.Kind == news.Kind)
                        {
                            n.LocalTime = news.LocalTime;
                            if (n.RequestLength == news.List.Count)
                                n.List = news.List;

                            if (m_NewsResponse != null)
                                m_NewsResponse(key, new QuoteNewsEventArgs(n));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 请求k线上的标志数据
        /// </summary>
        private static void QuoteChartManager_RequestMine(object sender, ReqViewHisArgs e)
        {
            LinkerManager.RequestMine(e);
        }

        /// <summary>
        /// 添加到请求K线上的标志
        /// </summary>
        /// <param name="news"></param>
        private static void AddNewsMine(QuoteNews news)
        {
            if (news == null)
                return;

            // Each news line becomes one chart mark. Its id is turned into a string and its time
            // is formatted as a 14-digit yyyyMMddHHmmss value.
            foreach (QuoteNewsLine line in news.List)
            {
                QuoteChartManager.AddMineInfo(
                    news.Goods.ExchangeCode
                    , news.Goods.GoodsCode
                    , string.Concat(string.Empty, line.Id)
                    , line.Title
                    , line.Kind
                    , line.Time.ToString("yyyyMMddHHmmss"));
            }
        }


        /// <summary>
        /// 触发url连接
        /// </summary>
        public static void RaiseOpenUrl(Uri uri)
        {
            // Raised with a null sender, and does nothing when no handler is attached.
            if (m_OpenUrl != null)
                m_OpenUrl(null, new UriEventArgs(uri));
        }

        /// <summary>
        /// 处理快速滚动上右上角的滚动新闻控件
        /// </summary>
        /// <param name="newsBar"></param>
        public static void Manage(RollingNewsBar newsBar)
        {
            // A bar that is not created or not visible is ignored, and attaching the bar that is
            // already attached does nothing.
            if (newsBar.Created && newsBar.Visible)
            {
                if (!ReferenceEquals(m_NewsBar, newsBar))
                {
                    m_NewsBar = newsBar;
                    // Removing the handler before adding it keeps NewsBar_NewsLineClick from being
                    // attached twice to the same bar.
                    m_NewsBar.NewsLineClick -= NewsBar_NewsLineClick;
                    m_NewsBar.NewsLineClick += NewsBar_NewsLineClick;

                    // Requests rolling news right away instead of waiting for the next timer tick.
                    RequestNewsByRollingMod();
                }
            }
        }

        /// <summary>
        /// 调用公告新闻滚动方法
        /// </summary>
        private static void RequestNewsByRollingMod()
        {
            // Rolling news is requested only when a non-empty permission string is present. The
            // request asks for RollingNewsCount lines after LastResponseTime, which starts at
            // DateTime.MinValue.
            string premission = PremissionHelper.RollingNewsPremission;
            if (!string.IsNullOrEmpty(premission))
                LinkerManager.RequestRollingNews(LastResponseTime, RollingNewsCount);
        }

        /// <summary>
        /// 新闻信息点击,触发跳转
        /// </summary>
        private static void NewsBar_NewsLineClick(object sender, NewsLineEventArgs e)
        {
            Uri uri = NewsRelevanceExpress.GetNewsUrlById(e.NewsLine.Category, e.NewsLine.Id);
            // No event is raised when no URL is found for the clicked line.
            if (uri != null)
                RaiseOpenUrl(uri);
        }

        /// <summary>
        /// 解除资讯控件的挂载
        /// </summary>
        public static void Unmanage(RollingNewsBar quoteNewsLane1)
        {
            // Only detaches the bar if it is the one currently attached. Any other bar is ignored.
            if (ReferenceEquals(m_NewsBar, quoteNewsLane1))
                m_NewsBar = null;
        }
    }
}
