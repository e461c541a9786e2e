using Xunit;

// 程序的配置、插件与窗体都是静态共享的：测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]
